/*
 * Shows the enemy on a SpriteRenderer, choosing a regular enemy sprite or a boss sprite from the
 * rank stored in PlayerPrefs, and hides the object when asked for enemy -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyContainerControl : MonoBehaviour
{
    //Vars
    public int typeOfEnemy;
    public int rankOfEnemy;
    public Sprite[] allEnemySprites;
    public Sprite[] allBossSprites;
    private SpriteRenderer spriteRend;

	// Start is called before the first frame update
	void Start()
    {
        typeOfEnemy = PlayerPrefs.GetInt("TypeOfEnemy"); //maximo 5
        rankOfEnemy = PlayerPrefs.GetInt("RankOfEnemy");
        spriteRend = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeEnemy(int newEnemy)
    {
        // -1 hides the whole object instead of changing the sprite.
        if(newEnemy != -1)
        {
            typeOfEnemy = newEnemy;

            // Ranks below 100 are regular enemies laid out five per rank: index = type + 5 * rank
            // - 1, so type 3 at rank 2 uses sprite 12.
            if(rankOfEnemy - 100 < 0)
            {
                spriteRend.sprite = allEnemySprites[typeOfEnemy + (5 * rankOfEnemy) - 1];
            }
            else if(rankOfEnemy >= 0)
            {
                // Ranks from 100 up select boss sprites by rank - 100; rank 101 uses index 1 and
                // is also scaled down to 0.75.
                spriteRend.sprite = allBossSprites[rankOfEnemy - 100];

                if(rankOfEnemy - 100 == 1)
                {
                    spriteRend.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
