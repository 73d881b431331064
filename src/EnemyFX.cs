/*
 * Picks this enemy's sprite from a rank saved in PlayerPrefs and an enemy type, then fires its
 * intro animation; Start must cache the Animator before StartAnim runs.
 */
using UnityEngine;

public class EnemyFX : MonoBehaviour {

    public Sprite[] enemyList;
    Animator myAnimator;
    public int enemyRank;
    public Sprite[] bossList;

    // Use this for initialization
    void Start () {
        myAnimator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void SetEnemy(MyType.Enemy enemyType)
    {
        enemyRank = PlayerPrefs.GetInt("RankOfEnemy");
        // Ranks of 100 or more index bossList at rank minus 100.
        if (enemyRank < 100)
        {
            // Each rank takes five sprites, so type 2 at rank 3 gives index 17.
            GetComponent<SpriteRenderer>().sprite = enemyList[(int)enemyType + (5 * enemyRank)];
        }
        else
            GetComponent<SpriteRenderer>().sprite = bossList[enemyRank - 100];
    }

    public void StartAnim()
    {
        myAnimator.SetTrigger("StartIntro");
    }

    public void StartEnemy(MyType.Enemy enemyType)
    {
        SetEnemy(enemyType);
        StartAnim();
    }
}
