/*
 * Shows a story dialog box with a head sprite, speaker name and text, resizing the head to its
 * atlas sprite's size; Hide deactivates it.
 */
using UnityEngine;

public class StoryDialogPanel : MonoBehaviour
{
    public UISprite Head;
    public UILabel Name;
    public UILabel Dialog;

    public StoryDialogPanel()
    { 
        
    }

    public void Show(string head,string name,string dialog)
    { 
        Head.spriteName = head;
        var sprite = Head.GetAtlasSprite();
        // When the sprite name is not found in the atlas, the head keeps its previous dimensions.
        if (sprite != null)
        {
            int width = sprite.width;
            int height = sprite.height;
            Head.SetDimensions(width, height);
        }
        Name.text = name;
        Dialog.text = dialog;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
