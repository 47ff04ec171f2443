#region Using Directive

using UnityEngine;
using UnityEngine.UI;

#endregion

public class SpeechBubbleScript : MonoBehaviour {

    Animator _animator;
    Text bubbleLetter;

    void Start () {
        _animator = this.GetComponent<Animator>();
        // Requires a child named "Text" holding a Text component.
        bubbleLetter = this.gameObject.transform.Find("Text").GetComponent<Text>();


    }

    /// <summary>
    /// Función que configura la letra que usará la burbuja de pensamiento al animarse.
    /// </summary>
    public void SetLetter (string letter){
        // bubbleLetter is only set in Start, so calling this earlier throws.
        bubbleLetter.text = letter;
    }


    /// <summary>
    /// Función que permite mostrar la burbuja de pensamiento, por medio del uso de triggers en el animador a nivel de script.
    /// </summary>
    public void ShowBubble()
    {
        // "UseHint" must match a trigger parameter in the Animator.
        _animator.SetTrigger("UseHint");
    }
   
}
