/*
 * Pairs a button caption with the action that ModalDialog adds to that button's click.
 */
using UnityEngine.Events;

public class EventButtonDetails
{
    public string Title;
    public UnityAction EventsAction;
}
