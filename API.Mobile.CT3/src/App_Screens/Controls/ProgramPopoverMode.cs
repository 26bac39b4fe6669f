namespace API.Mobile.CT3.App_Screens.Controls
{
    /// <summary>
    /// What ProgramsEditorView offers for the program tapped: activate or delete a stored program,
    /// save the current settings as a program, or activate yesterday's settings.
    /// </summary>
    public enum ProgramPopoverMode
    {
        ActivateDelete,
        Save,
        Yesterday
    }
}
