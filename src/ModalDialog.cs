/*
 * Shows one modal dialog built from a ModalDialogDetails. It activates the dialog object, hides
 * all three buttons, and fills the header and label. It then sets up the first button always, and
 * the second and third only when given. For each, it replaces the click listeners with the
 * caller's action followed by CloseDialog, then shows the button. Instance finds the dialog in the
 * scene on first use and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalDialog : MonoBehaviour
{
    //Assignable via Inspector
    public Text header;
    public Text label;
    public Button btn1;
    public Text btn1Text;
    public Button btn2;
    public Text btn2Text;
    public Button btn3;
    public Text btn3Text;
    public GameObject modalDialogObject;

    //Some static instance
    private static ModalDialog _modalDialog;

    public static ModalDialog Instance
    {
        get
        {
            // A destroyed Unity object tests as false, so a destroyed cached dialog is looked up
            // again.
            if (!_modalDialog)
            {
                _modalDialog = FindObjectOfType(typeof (ModalDialog)) as ModalDialog;
                if (!_modalDialog)
                {
                    // After logging, the getter returns null.
                    Debug.LogError("There needs to be one active ModalDialog script on a GameObject in your scene.");
                }
            }

            return _modalDialog;
        }
    }

    public void ShowDialog(ModalDialogDetails modalDialogDetails)
    {
        modalDialogObject.SetActive(true);

        // Hiding all buttons first keeps a button set by an earlier call out of a dialog that does
        // not use it.
        btn1.gameObject.SetActive(false);
        btn2.gameObject.SetActive(false);
        btn3.gameObject.SetActive(false);

        header.text = modalDialogDetails.Header;
        label.text = modalDialogDetails.Label;

        // Removing listeners first stops actions from earlier dialogs firing again. btn1Details
        // must not be null.
        btn1.onClick.RemoveAllListeners();
        btn1.onClick.AddListener(modalDialogDetails.btn1Details.EventsAction);
        // CloseDialog is added after the caller's action.
        btn1.onClick.AddListener(CloseDialog);
        btn1Text.text = modalDialogDetails.btn1Details.Title;
        btn1.gameObject.SetActive(true);

        if (modalDialogDetails.btn2Details != null)
        {
            btn2.onClick.RemoveAllListeners();
            btn2.onClick.AddListener(modalDialogDetails.btn2Details.EventsAction);
            btn2.onClick.AddListener(CloseDialog);
            btn2Text.text = modalDialogDetails.btn2Details.Title;
            btn2.gameObject.SetActive(true);
        }

        if (modalDialogDetails.btn3Details != null)
        {
            btn3.onClick.RemoveAllListeners();
            btn3.onClick.AddListener(modalDialogDetails.btn3Details.EventsAction);
            btn3.onClick.AddListener(CloseDialog);
            btn3Text.text = modalDialogDetails.btn3Details.Title;
            btn3.gameObject.SetActive(true);
        }
    }
    

    private void CloseDialog()
    {
        modalDialogObject.SetActive(false);
    }
}
