/*
 * Data for an option dialog: message, option and default option labels, two button callbacks and a
 * watch-ads flag.
 */
using System;
using UnityEngine;

public class OptionDialogData {
    public string msg;
    /// <summary>
    /// Callbacks have no initializer, so they stay null until assigned.
    /// </summary>
    public Action OnOptionButton;

    public Action OnBackButton;

    public string option;

    public string defaultOption;

    public bool isWatchAds;
}
