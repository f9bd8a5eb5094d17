namespace Torlalor.JALNOTEC.AddIns.CSS.Helper
{
    /// <summary>
    /// Whether a CSS request carries what it needs (a job order id and a session id).
    /// </summary>
    public enum CSSRequestValidityType
    {
        OK,
        Not_OK
    }
}
