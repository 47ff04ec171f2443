/*
 * Displays one letter of the hidden word on this object's Text, redrawing its text and colour
 * every frame in Update from flags that other code sets through the properties. Hidden shows the
 * placeholder; revealed shows the real letter in white if guessed, another colour if guessed by
 * hint, and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PasswordElement : MonoBehaviour {

    private string hiddenLetter = "_";
    private string realLetter = "_";
    private Text letterField;
    private bool hidden = true, guessed;
    private bool guessedByHint = false;

    public bool IsHidden               { get { return hidden; } set { hidden = value; } }
    public bool IsGuessed              { get { return guessed; } set { guessed = value; } }
    public string RealLetter           { get { return realLetter; } set { realLetter = value; } }
    public bool IsGuessedByHint        { get { return guessedByHint; } set { guessedByHint = value; } }
	public void Awake(){
        letterField = GetComponent<Text>();
	}

    void Update()
    {
        if (hidden)
        {
            letterField.color = new Color32(255, 222, 0, 255);
            letterField.text = hiddenLetter;
        }
        else
        {
            if (guessed)
            {
                letterField.color = Color.white;
                // The hint colour replaces the white set just above, so guessedByHint only has an
                // effect once guessed is true.
                if (guessedByHint)
                {
                    letterField.color = new Color32(119, 251, 105, 255);
                }
            }
            else
            {
                letterField.color = Color.red;
            }
            letterField.text = realLetter;
        }
    }

    public void SetLetter(string letter)
    {
        realLetter = letter;
    }
}
