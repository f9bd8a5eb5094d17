namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// The shell's (INSITE) error display as the JALNOTEC one the view's Initialize event carries:
    /// it hands every call on.
    /// </summary>
    internal sealed class ErrorDisplayAdapter : Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay
    {
        private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

        public ErrorDisplayAdapter(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
        {
            this.display = display;
        }

        public void Show(string message, string title)
        {
            this.display.Show(message, title);
        }

        public void ShowError(object error)
        {
            this.display.ShowError(error);
        }

        public void Clear()
        {
            this.display.Clear();
        }
    }
}
