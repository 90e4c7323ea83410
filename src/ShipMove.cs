/*
 * Moves this UI object right across the screen every MoveTime seconds, optionally rising. Each
 * time it is enabled it starts just off the left edge, and once fully past the right edge it is
 * reset and deactivated, so it crosses once per activation.
 */
using UnityEngine;

public class ShipMove : MonoBehaviour
{
    public float MoveTime;
    float objWidth;
    public bool IsFly;
    float screenWidth;

    void OnEnable()
    {
        objWidth = gameObject.GetComponent<RectTransform>().rect.width;
        float yNow = transform.localPosition.y;
        // The width is read again on every enable, so a later activation uses the current screen
        // size.
        screenWidth = Screen.width;
        transform.localPosition = new Vector2(screenWidth / -2 - objWidth / 2, yNow);
    }

    void Update()
    {
        float yNow = transform.localPosition.y;

        if (IsFly)
        {
            // Screen.height / 100 is integer division: 1920 gives 19 units per second, and heights
            // under 100 give no rise.
            yNow += (Screen.height / 100) * Time.deltaTime;
        }

        //å æ°å®å¨è¢å¹å¤åç§»åºå±å¹å·¦è¾¹æ¶
        if (transform.localPosition.x > screenWidth / 2 + objWidth / 2)
        {
            //å°ç©ä»¶æç½®å°åå§æè·¡æ
            //åè¢å¹è·é¢ å ç©ä»¶å¤§å° ææ¥éè¦çæè·¡æè¨­å¨å³é²ï¼ä¹å¾æå°±æä¼è·é²ä¾äºã
            transform.localPosition = new Vector2(screenWidth / -2 - objWidth / 2, yNow);
            // Deactivating stops Update; the next SetActive(true) runs OnEnable again and
            // repositions the object.
            gameObject.SetActive(false);
        }

        float xNow = transform.localPosition.x;
        transform.localPosition = new Vector2(xNow + (screenWidth / MoveTime) * Time.deltaTime, yNow);
    }
}
