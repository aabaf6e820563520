/// <summary>
/// Content for ModalDialog.ShowDialog: header and body text plus up to three buttons. The first is
/// required, and leaving the others null keeps them hidden.
/// </summary>
public class ModalDialogDetails
{
    public string Header;
    public string Label;
    public EventButtonDetails btn1Details;
    public EventButtonDetails btn2Details;
    public EventButtonDetails btn3Details;
}
