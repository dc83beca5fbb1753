/*
 * Disables the chat window and screen effect, enters the hall, then drives the client singleton's
 * update every frame.
 */
using UnityEngine;

public class GameHall : MonoBehaviour
{
    void Start()
    {
        GetComponent<ChatWindow>().enabled = false;
        GetComponent<ScreenEffect>().enabled = false;

        Client.DoEnterHall();	
    }

    void Update()
    {
        Singleton<Client>.Instance.Update();
    }
}
