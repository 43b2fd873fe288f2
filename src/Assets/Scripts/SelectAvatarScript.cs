using UnityEngine;
using SmartLocalization;

public class SelectAvatarScript : MonoBehaviour 
{
    public int avatarSelectedId; //Id de l'avatar selectionne
    public GameObject[] validationImages; //Les icones de validation

    /// <summary>
    /// Permet de selectionner un avatar
    /// </summary>
    /// <param name="id"> Id de l'avatar</param>
    public void SetAvatarSelectedId(int id)
    {
        avatarSelectedId = id;
        PlayerPrefsScript.pps.Set_AccountAvatar(id);
    }

    /// <summary>
    /// Permet de cacher les autres images de validation
    /// </summary>
    public void HideOtherValidationImages()
    {
        for (int i = 0; i < validationImages.Length; i++)
        {
            // Avatar ids start at 1, so index i belongs to id i+1. The selected image is left as
            // is, not activated.
            if (i + 1 != avatarSelectedId)
            {
                validationImages[i].SetActive(false);
            }
        }
    }
}
