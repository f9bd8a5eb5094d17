using System.IO;

namespace NemesisCore
{
    /// <summary>
    /// Something that saves its settings to a text stream and loads them back in the same order.
    /// </summary>
    public interface IConfiguration
    {
        void SaveConfiguration(TextWriter streamWriter);

        void LoadConfiguration(TextReader streamReader);
    }

    /// <summary>
    /// The simulated device's side of the connection manager: it hears of every request the
    /// simulator answered and of a switch of the device (boot ROM to application).
    /// </summary>
    public interface IRequestCallback
    {
        void NotifyRequest(CallbackData data);

        void NotifySwitch();
    }
}
