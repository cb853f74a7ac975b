namespace Ixtelin.AvaT1Refresh.UI.Helper
{
    /// <summary>
    /// The message that the assignment panel shows when a switch function has nothing to switch
    /// to; the markup's CanSwitchProfiles style turns each name into its text.
    /// </summary>
    public enum CanSwitchProfilesMessage
    {
        None,
        CanSwitchProfiles,
        CanSwitchLightpacs
    }
}
