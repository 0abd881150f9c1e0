/*
 * Home screen: fires the cross-promotion trigger two seconds after start, and on Play disables the
 * button, plays a click and fades to scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScript : MonoBehaviour {

    public GameObject obstacle;

    public GameObject sceneFade;

    // Use this for initialization
    void Start()
    {
        Invoke("ShowCrossPromotion", 2f);
    }

    public void OnPlayClicked (Button btn)
    {
        Debug.Log("play game");

        btn.interactable = false;

        SoundManager.instance.PlayEffect(SoundManager.SoundType.BUTTON);
        SceneTransition.instance.FadeToScene(1, 0.9f);
    }

    void ShowCrossPromotion ()
    {
        EventTrigger.instance.EventOccurs(GameConsts.TRIGGER_SHOW_CROSS_PROMOTION);
    }
   
}
