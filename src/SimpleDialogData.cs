/*
 * Data for a one-button dialog: the message text and an OK callback, which is null by default.
 */
using System;

public class SimpleDialogData {
    public string msg;
    public Action OnButtonOK;
}
