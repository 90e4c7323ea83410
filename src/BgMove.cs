/*
 * Scrolls this UI object left, crossing one screen width every MoveTime seconds, and wraps it to
 * just past the right edge once it is fully off the left edge.
 */
using UnityEngine;

public class BgMove : MonoBehaviour
{
    public float MoveTime;
    float objWidth;
    /// <summary>
    /// The screen width is captured once, when the component is created.
    /// </summary>
    float screenWidth = Screen.width;

    void Start()
    {
        objWidth = gameObject.GetComponent<RectTransform>().rect.width;
    }


    void Update()
    {
        float yNow = transform.localPosition.y;

        //å æ°å®å¨è¢å¹å¤åç§»åºå±å¹å·¦è¾¹æ¶
        if (transform.localPosition.x < screenWidth / -2 - objWidth / 2)
        {
            //å°ç©ä»¶æç½®å°åå§æè·¡æ
            //åè¢å¹è·é¢ å ç©ä»¶å¤§å° ææ¥éè¦çæè·¡æè¨­å¨å³é²ï¼ä¹å¾æå°±æä¼è·é²ä¾äºã
            transform.localPosition = new Vector2(screenWidth / 2 + objWidth / 2, yNow);
        }

        float xNow = transform.localPosition.x;
        // Speed is the screen width divided by MoveTime, for example 1080 / 60 = 18 units per
        // second.
        transform.localPosition = new Vector2(xNow - (screenWidth / MoveTime)*Time.deltaTime, yNow);
    }


}
