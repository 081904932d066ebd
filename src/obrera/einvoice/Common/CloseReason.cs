using obrera.einvoice.Models;
using System.ServiceModel;

namespace obrera.einvoice.Common
{
    /// <summary>
    /// Why a dialog closed; None means no close yet. Button values map to Ok, Apply and Cancel;
    /// Escape comes from the keyboard.
    /// </summary>
    public enum CloseReason
    {
        None,
        AutoClose, //likedeactivated
        Overlay, // isClose
        Ok, // button
        Apply, // button
        Cancel, // button
        Close, // Title, icon close
        Escape // keyboard
    }
}
