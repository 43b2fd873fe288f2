/*
 * Clears the text of every input field in the assigned array whenever Erase is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CleanInputfieldsScript : MonoBehaviour {

    public InputField[] inputfields;
	
	public void Erase()
    {
        for (int i = 0; i < inputfields.Length; i++)
        {
            inputfields[i].text = string.Empty;
        }
    }
}
