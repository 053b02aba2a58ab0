/*
 * Drives a challenge entry's label and sprite, found in Awake when not assigned, so callers can
 * set its text, icon and text color and show or hide the whole object.
 */
using System;

using UnityEngine;

public class UIChallengeWidget : MonoBehaviour {
    public UILabel label;
    
    public UISprite sprite;
    
    public void Awake() {
        
        // A reference assigned in the inspector is kept, and the lookup runs only when it is
        // empty.
        if (label == null) {
            label = gameObject.GetComponentInChildren<UILabel>();
            
            if (label == null) {
                Debug.LogWarning("No Label in ChallengeWidget " + gameObject.name);
            }
        }
        
        if (sprite == null) {
            sprite = gameObject.GetComponentInChildren<UISprite>();
            
            if (sprite == null) {
                Debug.LogWarning("No Sprite in ChallengeWidget " + gameObject.name);
            }
        }
    }
    
    public void SetText(String text) {
        // Needs a label from the inspector or Awake.
        label.text = text;
    }
    
    public void SetIcon(String iconName) {
        sprite.spriteName = iconName;
    }
    
    public void SetColor(Color color) {
        label.color = color;
    }
    
    public void Show() {
        gameObject.SetActive(true);
    }
    
    public void Hide() {
        gameObject.SetActive(false);
    }
    
}
