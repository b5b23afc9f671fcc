/*
 * Counts the scene's numbered block objects at start, subtracts each one the first time it enters
 * this trigger, and reports the level time once none are left.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    public GameObject finish;
    private int blocksCount=0;
    private bool[] isRemoved;
    // Use this for initialization
    void Start()
    {
        countBlocks();

        isRemoved = new bool[100];        
        for (int i = 0; i < 100; i++)
        {
            isRemoved[i] = false;
        }           
    }

    void countBlocks()
    {
        for (int i = 0; ; i++)
        {
            if (GameObject.Find("block" + i) == null)
                break;

            blocksCount++;
        }
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (!other.name.StartsWith("block"))
            return;
        // Substring(5) drops the "block" prefix, so "block7" uses flag 7; the flag stops a second
        // contact from counting twice.
        if (!isRemoved[int.Parse(other.name.Substring(5))])
        {
            isRemoved[int.Parse(other.name.Substring(5))] =true;
            blocksCount--;
        }
        if(blocksCount<=0)
        {
            InRaceManager im = finish.GetComponent<InRaceManager>();
            im.demolitionOver(Time.timeSinceLevelLoad);
        }
    }

}
