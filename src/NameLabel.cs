/*
 * Edits a label's text through the device's on-screen keyboard. showKeyboard opens the keyboard
 * seeded with the current text. Each frame while selected, the label mirrors what is typed until
 * the keyboard is cancelled or done.
 */
using UnityEngine;

public class NameLabel : MonoBehaviour
{
    public UILabel emailField;

    private TouchScreenKeyboard keyboard;
    private bool isSelected;
    
    void Awake()
    {
    }
    
    
    void Update()
    {
        if(keyboard != null)
        {
            if(isSelected)
            {
                emailField.text = keyboard.text;
                
                if(keyboard.wasCanceled || keyboard.done)
                {
                    isSelected = false;
                }
            }
        }
    }
    
    public void showKeyboard()
    {
        
        Debug.Log("MOSTRAR TECLADO!" );
        
        // A new keyboard opens only if none is visible or none has been created yet.
        if(!(TouchScreenKeyboard.visible) || keyboard == null)
        {
            isSelected = true;
            keyboard = TouchScreenKeyboard.Open(emailField.text);
        }
    }
    
    public void cancelShowKeyboard()
    {
        
        Debug.Log("cancelShowKeyboard" );
    }
    
}
