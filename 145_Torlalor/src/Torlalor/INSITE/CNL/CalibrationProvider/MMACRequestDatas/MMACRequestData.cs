namespace Torlalor.INSITE.CNL.CalibrationProvider.MMACRequestDatas
{
    public class MMACRequestData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MMACRequestData"/> class.
        /// Constructor
        /// </summary>
        public MMACRequestData()
        {

        }

        public Header Header { get; set; }
        /// <summary>
        /// This is the request DataArea, which holds only PSN. The response namespace declares its
        /// own DataArea, so code that uses both must qualify the name.
        /// </summary>
        public DataArea DataArea { get; set; }
    }

    public class Header
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Header"/> class.
        /// </summary>
        public Header()
        {

        }

        public Sender Sender { get; set; }
        public Target Target { get; set; }
    }

    public class Sender
    {
        public string ServiceName { get; set; }
        public string SenderID { get; set; }
    }

    public class Target
    {
        public string TargetID { get; set; }
    }

    public class DataArea
    {
        public string PSN { get; set; }
    }
}
