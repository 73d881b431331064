using System.Collections.Generic;
using UnityEngine;

public class GameChibiControl : MonoBehaviour
{

    public List<Animator> allPosibleChibis;
    private Animator currentAnimator;

    public int currentCharacter;

    public bool canMove;
    public Vector3 targetPosition;
    private Vector3 velocity;
    public float smoothTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(canMove){
            // SmoothDamp carries its speed in velocity from frame to frame, so velocity must stay
            // a field and must not be reset mid-move.
            this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition, targetPosition, ref velocity, smoothTime);
        }
        
    }

    /// <summary>
    /// Must run before ChangeAnimation, because currentAnimator is set only here. The saved index
    /// must fall inside allPosibleChibis.
    /// </summary>
    public void SetCharacterSelected(){
        currentCharacter = PlayerPrefs.GetInt("CharacterSelected");
        currentAnimator = GetComponent<Animator>();
        currentAnimator.runtimeAnimatorController = allPosibleChibis[currentCharacter].runtimeAnimatorController;
    }

    //Recibe como parametro el nombre del parametro del animator y asigna el valor
    public void ChangeAnimation(string animName, bool value){
        currentAnimator.SetBool(animName, value);
    }

    public void Move(Vector3 pos){
        canMove = true;
        targetPosition = pos;
    }

}
