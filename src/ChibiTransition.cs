/*
 * Runs an ending sequence: StartTransition fires this Animator's trigger and lifts the chibi's
 * meshes 32 sorting orders, StartEndingAnim stores the result, and FinishEndingAnim plays the lose
 * animation only on a loss.
 */
using Anima2D;
using UnityEngine;


public class ChibiTransition : MonoBehaviour {
	
	public GameObject       chibi;
	public Transform        chibiImageRoot;
	public Animator         animator;
	public GameManagerControl     gameManager;
	public bool             win;

	public bool                 thisIsTutorial;
	public GameManagerTutorial  gmTutorial;
	
	
	private void Awake() {
		animator = GetComponent<Animator>();
	}
	
	private void Update() {
		
	}
	
	/// <summary>
	/// Adds value to the sorting order of each direct child's SpriteMeshInstance; a child lacking
	/// one makes the loop throw.
	/// </summary>
	public void ApplyChangeOrder(int value) {
		int childCount = chibiImageRoot.childCount;
		for (int i = 0; i < childCount; i++) {
			SpriteMeshInstance smi = chibiImageRoot.GetChild(i).GetComponent<SpriteMeshInstance>();
			smi.sortingOrder += value;
		}
	}
	
	public void StartTransition() {
		animator.SetTrigger("StartEnding");
		ApplyChangeOrder(32);
	}
	
	public void StartWinAnim() {
		chibi.GetComponent<Animator>().SetTrigger("StartWin");
	}

	public void StartEndingAnim(bool win) {
		this.win = win;
		animator.SetTrigger("FinishEnding");
	}
	
	public void FinishEndingAnim() {
		if (!win) {
			chibi.GetComponent<Animator>().SetTrigger("StartLose");
		}
	}

}
