/*
 * Plays the main menu's entrance with iTween. The title, strip and frame scale in, the train and
 * wheel images fade from transparent to opaque while sliding to fixed x positions, and then the
 * buttons, stars and last buttons arrive one after another. Start runs this once and publishes
 * Instance. reversanim replays a similar sequence without the fade and sends the wheels in from
 * fixed x positions. Both methods share the Delay field for staggering.
 */
using UnityEngine;

public class MenupageAnim : MonoBehaviour {

	// Use this for initialization
    public static MenupageAnim Instance;
	void Start () {
        Instance = this;
        Anim();
    }

    public GameObject[] buttons;
    public GameObject Title, Title2, Strip, Frame;
    public GameObject[] Trains;
    public GameObject[] wheels;
    public GameObject[] Stars;
    public GameObject[] lastbtns;
    /// <summary>
    /// The stagger's next delay; reversanim starts it again from 0.25.
    /// </summary>
    float Delay = 0.25f;
   
    /// <summary>
    /// iTween calls this through the "valueToSet" onupdate string with each current value, so the
    /// name must match. It sets only the alpha, keeps RGB white, and needs an Image on every train
    /// and wheel object.
    /// </summary>
    public void  valueToSet(float f)
    {
        foreach (GameObject g in Trains)
        {
            g.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, f);
        }
        foreach (GameObject g in wheels)
        {
            g.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, f);
        }
    }
    public void Anim()
    {
        // These first tweens use fixed delays in seconds that do not depend on the Delay field,
        // and each one scales only the named axis.
        iTween.ScaleTo(Title, iTween.Hash("y",1,"time",1,"delay",0.25f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.ScaleTo(Strip, iTween.Hash("y", 1.2f, "time", 1, "delay", 0.45f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.ScaleTo(Frame, iTween.Hash("y", 0.87f, "time", 1, "delay", 0.45f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));

            // Tweens from 0 to 1 over one second, starting after 0.35 s, and passes each
            // intermediate value to valueToSet as the alpha.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1, "delay", 0.35f, "onupdate", "valueToSet"));       

        // Trains and wheels are indexed at 0 and 1, so each array needs at least two entries; any
        // further entries only fade.
        iTween.ScaleTo(Trains[0], iTween.Hash("y", 0.8f, "time", 1, "delay", 0.4f, "islocal", true));
        iTween.ScaleTo(Trains[1], iTween.Hash("y", 0.8f, "time", 1, "delay", 0.4f, "islocal", true));
        iTween.MoveTo(Trains[0], iTween.Hash("x", -31f, "time", 1, "delay", 0.45f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.MoveTo(Trains[1], iTween.Hash("x", 511f, "time", 1, "delay", 0.45f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.ScaleTo(Title2, iTween.Hash("x", 0.8f, "time", 0.8f, "delay", 0.7f, "easeType", iTween.EaseType.linear, "islocal", true));        
        iTween.MoveTo(wheels[0], iTween.Hash("x", 515f, "time", 1, "delay", 0.75f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.MoveTo(wheels[1], iTween.Hash("x", -30, "time", 1, "delay", 0.75f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        // Each button starts 0.25 s after the one before, and the stagger runs straight on into
        // the stars and then lastbtns. With 3 buttons and 2 stars, the stars start at 1.0 and 1.25
        // s and the first last button at 1.5 s.
        for (int i = 0; i < buttons.Length; i++)
        {
            // MoveFrom jumps the button to local y -650 and tweens it back to its current y; x and
            // z are not touched.
            iTween.MoveFrom(buttons[i], iTween.Hash("y", -650, "time", 1, "delay", Delay, "islocal", true, "easeType", iTween.EaseType.linear));
            Delay += 0.25f;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            iTween.ScaleTo(Stars[i], iTween.Hash("y", 1, "time", 1, "delay", Delay, "islocal", true));
            Delay += 0.25f;
        }
        for (int i = 0; i < lastbtns.Length; i++)
        {
            iTween.MoveFrom(lastbtns[i], iTween.Hash("y",500f,"time",1,"delay",Delay,"islocal",true));
            Delay += 0.25f;
        }
	}
       
    public void reversanim ()
    {
        Delay = 0.25f;
    iTween.ScaleTo(Title, iTween.Hash("y",1,"time",1,"delay",0.25f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.ScaleTo(Strip, iTween.Hash("y", 1.2f, "time", 1, "delay", 0.45f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.ScaleTo(Frame, iTween.Hash("y", 0.87f, "time", 1, "delay", 0.45f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        // There is no ValueTo here, so the train and wheel alpha stays wherever Anim left it.
        iTween.ScaleTo(Trains[0], iTween.Hash("y", 0.8f, "time", 1, "delay", 0.4f, "islocal", true));
        iTween.ScaleTo(Trains[1], iTween.Hash("y", 0.8f, "time", 1, "delay", 0.4f, "islocal", true));        
        iTween.ScaleTo(Title2, iTween.Hash("x", 0.8f, "time", 0.8f, "delay", 0.7f, "easeType", iTween.EaseType.linear, "islocal", true));        
        // The wheels come in from local x 200 and 290 to their current x, which is 515 and -30
        // once Anim's MoveTo tweens have finished.
        iTween.MoveFrom(wheels[0], iTween.Hash("x", 200f, "time", 1, "delay", 0.75f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        iTween.MoveFrom(wheels[1], iTween.Hash("x", 290f, "time", 1, "delay", 0.75f, "easeType", iTween.EaseType.easeInOutExpo, "islocal", true));
        for (int i = 0; i < buttons.Length; i++)
        {
            iTween.MoveFrom(buttons[i], iTween.Hash("y", -650, "time", 1, "delay", Delay, "islocal", true, "easeType", iTween.EaseType.linear));
            Delay += 0.25f;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            iTween.ScaleTo(Stars[i], iTween.Hash("y", 1, "time", 1, "delay", Delay, "islocal", true));
            Delay += 0.25f;
        }
        for (int i = 0; i < lastbtns.Length; i++)
        {
            iTween.MoveFrom(lastbtns[i], iTween.Hash("y",500f,"time",1,"delay",Delay,"islocal",true));
            Delay += 0.25f;
        }
    }
}
