/*
 * Shows how many tagged collectibles have been collected out of the total, and can report whether
 * all are gone. The total is the number of tagged objects found at Start. Later counts subtract
 * the tagged objects Find can still return, and it returns only active ones, so an item counts as
 * collected once it is deactivated or destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CollectibleCounter : MonoBehaviour
{
    Text collectibleCountText;

    int totalCollectibles = 0;

    GameObject[] collectibles;

    // Start is called before the first frame update
    void Start()
    {
        collectibleCountText = GetComponent<Text>();

        // This array is kept so that the restart code can reactivate these same objects.
        collectibles = GameObject.FindGameObjectsWithTag(Game_Constants.COLLECTIBLE_TAG);
        totalCollectibles = collectibles.Length;
    }

    // Update is called once per frame
    void Update()
    {
        GameObject[] currentCollectibles = GameObject.FindGameObjectsWithTag(Game_Constants.COLLECTIBLE_TAG);
        // For example, 5 at Start with 3 still found gives "2/5" in red.
        int numCollected = totalCollectibles - currentCollectibles.Length;

        collectibleCountText.text = numCollected + "/" + totalCollectibles;

        // When the level has no collectibles, 0 equals 0, so the text shows "0/0" in green.
        if (numCollected == totalCollectibles)
        {
            collectibleCountText.color = Color.green;
        }
        else
        {
            collectibleCountText.color = Color.red;
        }
    }

    public GameObject[] GetCollectibles()
    {
        return collectibles;
    }

    public bool HasCollectedAllApples()
    {
        GameObject[] currentCollectibles = GameObject.FindGameObjectsWithTag(Game_Constants.COLLECTIBLE_TAG);
        int numCollected = totalCollectibles - currentCollectibles.Length;

        return numCollected == totalCollectibles;
    }
}
