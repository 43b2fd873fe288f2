using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ChangeTextDynamicScript : MonoBehaviour {

    public string baliseLocalizationName;   // Clé de traduction du texte affiché

    // Remet le texte dans la langue choisie quand il réapparaît
    void OnEnable() {
        Text text = GetComponent<Text>();
        if (text && !string.IsNullOrEmpty(baliseLocalizationName)) {
            text.text = LanguageManager.Instance.GetTextValue(baliseLocalizationName);
        }
    }
}
