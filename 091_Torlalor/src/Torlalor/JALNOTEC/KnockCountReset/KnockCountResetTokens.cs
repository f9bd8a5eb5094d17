namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Controller parameter and operation ids of the knock count reset. The part names none: they
    /// carry the feature's names in the sample metadata, in the part's range 0x0091nnnn.
    /// </summary>
    internal static class KnockCountResetTokens
    {
        /// <summary>
        /// Whether the ECM lets the tool reset the knock counts (1) or not (0), 0x00910001.
        /// </summary>
        public const int KnockCountResetEnable = 9502721;

        /// <summary>
        /// Whether the ECM lets the tool reset the knock derate (1) or not (0), 0x00910002.
        /// </summary>
        public const int KnockDerateResetEnable = 9502722;

        /// <summary>
        /// Whether the ECM lets the tool reset the heavy knock derate counts (1) or not (0),
        /// 0x00910003.
        /// </summary>
        public const int HeavyKnockDerateCountResetEnable = 9502723;

        /// <summary>
        /// The cylinders whose knock counts the ECM keeps on bank A and bank B, 0x00910004/5.
        /// </summary>
        public const int BankCylinderCountA = 9502724;
        public const int BankCylinderCountB = 9502725;

        /// <summary>
        /// The cylinders of the application (the engine) on bank A and bank B, 0x00910006/7.
        /// </summary>
        public const int ApplicationCylinderCountA = 9502726;
        public const int ApplicationCylinderCountB = 9502727;

        /// <summary>
        /// The knock derate (%) of bank A, 0x00910011; bank B's is the next.
        /// </summary>
        public const int KnockDerateBankA = 9502737;

        /// <summary>
        /// The left bank's present heavy knock derate count, 0x00910021.
        /// </summary>
        public const int HeavyKnockDerateCountPresent = 9502753;

        /// <summary>
        /// The left bank's previous heavy knock derate count (the present count at the last reset),
        /// 0x00910022.
        /// </summary>
        public const int HeavyKnockDerateCountPrevious = 9502754;

        /// <summary>
        /// The left bank's heavy knock derate flag (HDK flag A: 1 while the bank has heavy knock
        /// derate counts to reset), 0x00910023.
        /// </summary>
        public const int HeavyKnockDerateFlag = 9502755;

        /// <summary>
        /// A right bank token is its left bank token plus this (0x00910031 ...).
        /// </summary>
        public const int RightBankOffset = 0x10;

        /// <summary>
        /// Knock count of cylinder 1 of bank A, 0x00910101; cylinder n of bank b (0 A, 1 B) is
        /// this + b * BankKnockCountOffset + n - 1.
        /// </summary>
        public const int KnockCountBankACylinder1 = 9502977;
        public const int BankKnockCountOffset = 0x100;

        /// <summary>
        /// The knock count reset operation (0x00910041, KNOCK_COUNT_RESET): clears the knock count
        /// of every cylinder and gives back cylinder 1's count of each bank.
        /// </summary>
        public const int KnockCountResetOperation = 9502785;

        /// <summary>
        /// The knock derate reset operation (0x00910042, KNOCK_DERATE_RESET): clears the knock
        /// derate of both banks and gives them back.
        /// </summary>
        public const int KnockDerateResetOperation = 9502786;

        /// <summary>
        /// The knock count token of a cylinder (from 1) of a bank (0 A, 1 B).
        /// </summary>
        public static int KnockCount(int cylinder, int bank)
        {
            return KnockCountBankACylinder1 + bank * BankKnockCountOffset + cylinder - 1;
        }

        /// <summary>
        /// The knock derate token of a bank (0 A, 1 B).
        /// </summary>
        public static int KnockDerate(int bank)
        {
            return KnockDerateBankA + bank;
        }
    }
}
