/*
 * Shows one background for each block of five levels and scatters three tower objects horizontally
 * at start. Add turns on one randomly chosen object from ObjList.
 */
using System.Collections.Generic;
using UnityEngine;


public class BackgroundManager : MonoBehaviour
{
    //5çéè¦æ¢func
    public List<GameObject> ObjList;
    public List<GameObject> BgList;
    public List<GameObject> TowerList;

    void Start()
    {
        // Integer division maps levels 0 to 4 to BgList[0] and 5 to 9 to BgList[1]; for example
        // level 12 maps to index 2.
        BgList[ProgressManager.getCurrentLevelNo() / 5].SetActive(true);
        // With int arguments Random.Range excludes its maximum, so on a 1080-wide screen x falls
        // in -540 to 539.
        TowerList[0].transform.localPosition = new Vector2(Random.Range(-Screen.width / 2, Screen.width / 2), TowerList[0].transform.localPosition.y);
        TowerList[1].transform.localPosition = new Vector2(Random.Range(-Screen.width / 2, Screen.width / 2), TowerList[1].transform.localPosition.y);
        TowerList[2].transform.localPosition = new Vector2(Random.Range(-Screen.width / 2, Screen.width / 2), TowerList[2].transform.localPosition.y);
    }


    public void Add()
    {
        //5çé¨å
        int index = RandomManager.getInt(0, ObjList.Count - 1);

        // Picking an object that is already active does nothing, so repeated calls may add nothing
        // new.
        if (!ObjList[index].activeSelf)
        {
            ObjList[index].SetActive(true);
        }
    }
    public void LoadBackground()
    {

    }


}
