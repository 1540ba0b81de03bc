/*
 * Controls a card with two rotation tweens. Open rewinds and disables both, StartRotation plays
 * the first and marks the card shown, and RotationCenter plays the second. isShow reports whether
 * StartRotation has run since the last Open.
 */
using UnityEngine;


public class BattleCard : MonoBehaviour
{

    public TweenRotation m_tweenP;
    public TweenRotation m_tweenR;
    public ItemWindow item;
    bool isRotation = false;

    public void Open()
    {
        isRotation = false;
        m_tweenP.ResetToBeginning();
        m_tweenP.enabled =false;
        m_tweenR.ResetToBeginning();
        m_tweenR.enabled = false;
    }

    public void StartRotation()
    {
        isRotation = true;
        m_tweenP.Play(true);
    }

    public void RotationCenter()
    {
        m_tweenR.Play(true);
    }

    public bool isShow()
    {
        return isRotation;
    }

    public void SetItem(int id , int num)
    {
        item.init(id, true, true, num);
    }
}
