/*
 * Inspector-assigned labels for the email-already-exists dialog: title, message and button text.
 */
using UnityEngine;

public class rEmailAlreadyExistsDialog : MonoBehaviour
{
    public UILabel title;
    public UILabel message;
    public UILabel buttonText;
}
