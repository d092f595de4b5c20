/*
 * Callback signature passing enabled states for wizard back, next, cancel.
 */
namespace DorvoRix.Wizard.NewDataSet
{
    public delegate void ButtonsControlHandler(bool backEnable, bool nextEnable, bool cancelEnable);
}
