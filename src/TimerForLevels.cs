/*
 * Adds frame time only while the game state is GamePlay, so the count pauses otherwise, and shows
 * it as zero-padded minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI; 

public class TimerForLevels : MonoBehaviour
{
    public GUIText _text;

    float mf_TimerVal;
    int sec, min;

    void Update()
    {
        if (GlobalVariables.mGameState != eGAME_STATE.GamePlay)
        {
            return;
        }
        mf_TimerVal += Time.deltaTime;

        min = Mathf.FloorToInt(mf_TimerVal / 60);      //minutes
        // For example, 125.7 seconds gives min 2 and sec 5.
        sec = (Mathf.FloorToInt(mf_TimerVal % 60));      //Seconds

        _text.text = "Time - " + min.ToString("00") + " : " + sec.ToString("00");
    }
}
