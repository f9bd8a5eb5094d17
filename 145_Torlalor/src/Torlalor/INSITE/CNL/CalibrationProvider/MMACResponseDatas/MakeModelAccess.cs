/*
 * Carries a make, a model, an access value and an equipment identifier as four independent
 * strings. Each property reads and writes its own field, with no validation or change
 * notification.
 */
namespace Torlalor.INSITE.CNL.CalibrationProvider.MMACResponseDatas
{
    /// <summary>
    /// Any value, including null or empty, is stored as given, so callers must check content
    /// themselves before using it.
    /// </summary>
    public class MakeModelAccess
    {
        private string make_ClaimAccessfield;

        private string model_ClaimAccessfield;

        private string access_ClaimAccessfield;

        private string equipementID_ClaimAccessfield;

        public string MODEL
        {
            get
            {
                return this.model_ClaimAccessfield;
            }
            set
            {
                this.model_ClaimAccessfield = value;
            }
        }

        public string MAKE
        {
            get
            {
                return this.make_ClaimAccessfield;
            }
            set
            {
                this.make_ClaimAccessfield = value;
            }
        }

        public string ACCESS
        {
            get
            {
                return this.access_ClaimAccessfield;
            }
            set
            {
                this.access_ClaimAccessfield = value;
            }
        }

        public string EquipementID
        {
            get
            {
                return this.equipementID_ClaimAccessfield;
            }
            set
            {
                this.equipementID_ClaimAccessfield = value;
            }
        }
    }
}
