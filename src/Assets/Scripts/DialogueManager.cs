/*
 * Drives a speech bubble through the static dm, which is set in Awake. SetDialogueBulle queues the
 * lines and shows the first one. The Next button calls LaunchNextText until one line is left, and
 * then the End button appears. HideDialogueBulle animates the bubble out, and if functionName is
 * "LaunchTravelerChoice" it starts a transition that hides the introduction panel and opens the
 * traveler panel. The animator flags showDialogue and hideDialogue are always set as opposite
 * pairs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour {

    public static DialogueManager dm;
    public GameObject dialogueBulle;
    private Animator anim;
    public List<Sprite> portraits;

    /// <summary>
    /// Lines still to show. The front entry is removed each time it is displayed.
    /// </summary>
    private List<string> dialogues;
    private string persoName;
    private string functionName;
    private int imgNum;

    void Awake() {
        dm = this;
        dialogueBulle.SetActive(true);
        anim = dialogueBulle.GetComponent<Animator>();
        dialogues = new List<string>();
    }

    public void ShowDialogueBulle() {
        anim.SetBool("hideDialogue", false);
        anim.SetBool("showDialogue", true);
    }

    public void HideDialogueBulle() {
        dialogueBulle.transform.FindChild("Next_Button").gameObject.SetActive(false);
        dialogueBulle.transform.FindChild("End_Button").gameObject.SetActive(false);

        anim.SetBool("hideDialogue", true);
        anim.SetBool("showDialogue", false);

        // Other values of functionName do nothing here.
        if (functionName != string.Empty && functionName == "LaunchTravelerChoice") {
            StartCoroutine(CloseIntroductionPanel());
        }
    }

    /// <summary>
    /// Clears the buttons and texts and sets both animator flags to false, so showing the bubble is
    /// left to ShowDialogueBulle.
    /// </summary>
    public void SetDialogueBulle(string nom, int imgnum, List<string> texts, string functionNameAtEnd) {
        Init();
        InitAnimator();

        if(nom != null && texts != null) {
            // Lines are appended to whatever is left in dialogues from an earlier call, and that
            // remainder comes first.
            for(int i = 0; i < texts.Count; i++) {
                dialogues.Add(texts[i]);
            }

            // There must be at least one line here. With texts ["A","B","C"], A is shown and B and
            // C stay queued, so the Next button appears. After two calls to LaunchNextText, C is
            // shown and the End button replaces Next.
            dialogueBulle.transform.FindChild("Dialogue_Text").GetComponent<Text>().text = dialogues[0];
            // Remove drops the first equal string, which is the entry at index 0.
            dialogues.Remove(dialogues[0]);
            dialogueBulle.transform.FindChild("Nom_Text").GetComponent<Text>().text = nom;
            functionName = functionNameAtEnd;
            imgNum = imgnum;
            persoName = nom;
            if (dialogues.Count > 0) {
                SetNextButton(); 
            } else {
                SetCloseButton();
            }
        } else {
            Debug.Log("Il manque des paramètres pour afficher correctement la bulle de dialogue. (DialogueManager/Fonction SetDialogueBulle)");
        }
    }

    /// <summary>
    /// Only reachable through the Next button, which is shown only while dialogues is not empty.
    /// </summary>
    public void LaunchNextText() {
        dialogueBulle.transform.FindChild("Dialogue_Text").GetComponent<Text>().text = dialogues[0];
        dialogues.Remove(dialogues[0]);
        dialogueBulle.transform.FindChild("Nom_Text").GetComponent<Text>().text = persoName;
        if (dialogues.Count > 0) {
            SetNextButton();
        } else {
            SetCloseButton();
        }
    }

    private void SetNextButton() {
        dialogueBulle.transform.FindChild("End_Button").gameObject.SetActive(false);
        dialogueBulle.transform.FindChild("Next_Button").gameObject.SetActive(true);
    }

    private void SetCloseButton() {
        dialogueBulle.transform.FindChild("Next_Button").gameObject.SetActive(false);
        dialogueBulle.transform.FindChild("End_Button").gameObject.SetActive(true);
    }

    private void Init() {
        dialogueBulle.transform.FindChild("Next_Button").gameObject.SetActive(false);
        dialogueBulle.transform.FindChild("End_Button").gameObject.SetActive(false);
        dialogueBulle.transform.FindChild("Dialogue_Text").GetComponent<Text>().text = string.Empty;
        dialogueBulle.transform.FindChild("Nom_Text").GetComponent<Text>().text = string.Empty;
    }

    private void InitAnimator() {
        anim.SetBool("hideDialogue", false);
        anim.SetBool("showDialogue", false);
    }

    /// <summary>
    /// Starts the transition, waits one second, then makes the layer transparent white and closes
    /// the introduction panel. functionName is checked again after the wait, so a new dialogue that
    /// changes it in that second stops the traveler panel from opening.
    /// </summary>
    IEnumerator CloseIntroductionPanel() {

        Animator anim = GameObject.Find("TransitionForward_Layer").GetComponent<Animator>();
        anim.SetBool("isTransition", true);
        yield return new WaitForSeconds(1);

        UIManager.uim.canvas_UI.transform.FindChild("TransitionForward_Layer").GetComponent<Image>().color = new Color(1, 1, 1, 0);

        UIManager.uim.introduction_Panel.SetActive(false);

        if (functionName == "LaunchTravelerChoice") {
            UIManager.uim.ShowVoyageurPanel_New(); //Fonction de montrage panel voyageur
        }
        
    }
}
