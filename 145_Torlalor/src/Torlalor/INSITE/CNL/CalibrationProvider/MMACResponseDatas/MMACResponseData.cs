namespace Torlalor.INSITE.CNL.CalibrationProvider.MMACResponseDatas
{
    /// <summary>
    /// Success and failure replies share the same DataArea type and differ only in the header.
    /// Success carries ReturnCodeDescription, and failure carries ErrorCode and
    /// ErrorCodeDescription.
    /// </summary>
    public class MMACResponseDataSucess
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MMACResponseDataSucess"/> class.
        /// </summary>
        public MMACResponseDataSucess()
        {

        }
        public SuccessHeader Header { get; set; }
        public DataArea DataArea { get; set; }
    }

    public class MMACResponseDataFailure
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MMACResponseDataFailure"/> class.
        /// constructor
        /// </summary>
        public MMACResponseDataFailure()
        {

        }
        public FailureHeader Header { get; set; }
        public DataArea DataArea { get; set; }
    }

    public class SuccessHeader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SuccessHeader"/> class.
        /// </summary>
        public SuccessHeader()
        {

        }

        public string Status { get; set; }
        public string ServiceVersion { get; set; }
        public string ServiceName { get; set; }
        public string ReturnCodeDescription { get; set; }
    }

    public class FailureHeader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FailureHeader"/> class.
        /// </summary>
        public FailureHeader()
        {

        }
        public string Status { get; set; }
        public string ServiceVersion { get; set; }
        public string ServiceName { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorCodeDescription { get; set; }
    }

    public class DataArea
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataArea"/> class.
        /// </summary>
        public DataArea()
        {

        }

        #region Success Response
        /// <summary>
        /// Both reply shapes use this class, but the fields in this region are grouped as the
        /// success reply's contents.
        /// </summary>
        public string SERVICEMODELNAME { get; set; }
        public string SELECTMODEL { get; set; }
        public string ENGINEFAMILYCODE { get; set; }
        public string SELECTMAKE { get; set; }
        public string SELECTACCESS { get; set; }
        public string ENGINEAPPCODE { get; set; }
        public string ENGINEAPPDESC { get; set; }
        public string PSN { get; set; }
        /// <summary>
        /// The constructor doesn't initialize this, so it stays null until assigned. Check for null
        /// before iterating.
        /// </summary>
        public System.Collections.Generic.List<MakeModelAccess> MAKEMODELACCESS { get; set; }
        #endregion

    }
}
