using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the mascot on screen and shows what it says in its speech bubble.
/// </summary>
public class MascottManager : MonoBehaviour
{
    public Text bubble;

    void Awake()
    {
        home = transform.position;
    }

    public void Stop()
    {
        iTween.Stop(gameObject);
    }

    public void FromLeft()
    {
        Enter(new Vector3(-600, 0));
    }

    public void FromRight()
    {
        Enter(new Vector3(600, 0));
    }

    public void MoveIn()
    {
        Enter(new Vector3(0, -400));
    }

    public void Say(string text)
    {
        bubble.text = text;
    }

    /// <summary>
    /// Starts off screen by the given offset and slides back home in one second.
    /// </summary>
    void Enter(Vector3 offset)
    {
        transform.position = home + offset;
        gameObject.MoveBy(-offset, 1f, 0f, EaseType.easeOutSine);
    }

    private Vector3 home;
}
