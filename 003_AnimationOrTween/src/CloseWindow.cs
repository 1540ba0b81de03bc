/*
 * Plays the close-window sound under the window's parent transform, then closes the assigned
 * window.
 */
using UnityEngine;

/// <summary>
/// 窗体关闭按钮
/// </summary>
public class CloseWindow : MonoBehaviour
{
    #region Member Variable
    public WindowBase Window;
    #endregion Member Variable

    #region Private Methods
    private void OnClick()
    {
        AudioManager.PlaySound(AudioEnum.CloseWindow, Window.transform.parent, 1f);
        Window.Close();
    }
    #endregion Private Methods
}
