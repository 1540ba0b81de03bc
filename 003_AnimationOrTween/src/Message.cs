/*
 * Raises the static OnSendMessage event with 2 when NGUI reports a click on this object;
 * ReceiveMessage only logs its number.
 */
using UnityEngine;
using System;

public class Message : MonoBehaviour {
    public delegate void EventHandler(int ID);
    public static event EventHandler OnSendMessage;


    void OnClick(){
        if (OnSendMessage != null)
            OnSendMessage(2);
	}

    public void ReceiveMessage(int num)
    {
        Debug.Log("ReceiveMessage=" + num);
    }    
}
