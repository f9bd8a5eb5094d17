/*
 * Holds the SQL text for product, diagnostic, fault, printable-feature and system lookups against
 * the GGP tables as static strings; nothing here executes them. Each string whose name ends in
 * QueryFormat carries a placeholder that has to be substituted before the text can run: either a
 * {0} string.Format item or a $COLUMN$ token. The ? markers are ODBC positional parameters, which
 * bind in the order they appear in the text. Several queries order by RowNumber so rows come back
 * in table order, and several alias columns so that different queries expose the same column
 * names.
 */
using System;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Abstract and made only of static fields, so it cannot be instantiated directly and serves
    /// only as a container of query strings.
    /// </summary>
    internal abstract class MetadataDatabaseQueries {
        /// <summary>
        /// Takes no parameters and returns all GGP99LINK rows in ascending RowNumber order. The 18
        /// columns come in a fixed order, so any reader that indexes columns by position depends on
        /// this exact select list.
        /// </summary>
        public static readonly string GetProductInfoQuery = "SELECT GGP99LINK.CFGMemoryAddress, GGP99LINK.BootMode, GGP99LINK.BootModeValue, " +
                                                        "GGP99LINK.ROM1Year, GGP99LINK.ROM2Year, GGP99LINK.VIN, GGP99LINK.CPUID, " +
                                                        "GGP99LINK.CalID1, GGP99LINK.CalID2, GGP99LINK.CalID3, GGP99LINK.CalID4, " +
                                                        "GGP99LINK.CalVer1, GGP99LINK.CalVer2, GGP99LINK.CalVer3, GGP99LINK.CalVer4, " +
                                                        "GGP99LINK.SoftwarePartNum, GGP99LINK.ModuleType, GGP99LINK.UNECEApprovalNumber " +
                                                        "FROM GGP99LINK ORDER BY GGP99LINK.RowNumber ASC";
        
        /// <summary>
        /// Reads the same GGP99LINK rows in the same RowNumber order, but only CFGMemoryAddress,
        /// BootMode and Rule.
        /// </summary>
        public static readonly string GetROMBootedRuleQuery = "SELECT GGP99LINK.CFGMemoryAddress, GGP99LINK.BootMode, " +
                                                              "GGP99LINK.Rule FROM GGP99LINK ORDER BY GGP99LINK.RowNumber " +
                                                              "ASC";

        /// <summary>
        /// Returns ModuleType, ProductId and ProductKeyword for every GGP99LINK row, ordered by
        /// RowNumber, with no filter.
        /// </summary>
        public static readonly string GetProductInfoQueryByModuleType = "SELECT GGP99LINK.ModuleType, GGP99LINK.ProductId, " +
                                                        "GGP99LINK.ProductKeyword " +
                                                        "FROM GGP99LINK ORDER BY GGP99LINK.RowNumber ASC";

        /// <summary>
        /// The single ? marker binds V.Number. The join on ModuleType returns one row per GGP10VLNK
        /// row carrying that Number, so a number shared by several module types yields several
        /// rows. The leading line break in the verbatim string does not affect the SQL.
        /// </summary>
        public static readonly string GetProductInfoQueryBySystemType = @"
SELECT P.ModuleType AS ModuleType, P.ProductId as ProductId, P.ProductKeyword AS ProductKeyword, V.Number AS ECUTypeNumber, V.Address AS ECUAddress
FROM GGP99LINK P JOIN GGP10VLNK V ON P.ModuleType = V.ModuleType
WHERE V.Number = ?";

        /// <summary>
        /// The {0} item takes an action id and sits in the LEFT JOIN's ON clause rather than in
        /// WHERE. Formatting with 5, for example, gives A.ActionId = 5. Every GGP09DTCF row that
        /// matches GGP08DSCL still appears, and the parameter columns are NULL when no action
        /// matches. A fault with several GGP01FMPS rows appears once per parameter, and rows are
        /// ordered by F.Number.
        /// </summary>
        public static readonly string GetFaultInformationQueryFormat = "SELECT D.Number, D.Description, D.BroadUsage, F.EcmCheckByte, " +
                                                        "P.Number as ParameterNumber, P.Description as ParameterDescription, " +
                                                        "P.ParameterLength as ParameterLength FROM GGP09DTCF F " +
                                                        "JOIN GGP08DSCL D ON F.RowNumber = D.RowNumber " +
                                                        "LEFT JOIN GGP0101AR A ON A.ActionId = {0} AND F.RowNumber = A.RowNumber " +
                                                        "LEFT JOIN GGP01FMPS P on A.Id = P.CmdPairId " +
                                                        "ORDER BY F.Number;";

        /// <summary>
        /// Takes no parameters and returns every special feature ordered by Id.
        /// </summary>
        public static readonly string GetSpecialFeaturesQuery = "SELECT GGP06SPFT.Id, GGP06SPFT.Description, " +
                                                 "GGP06SPFT.MinimumReleaseSupported FROM GGP06SPFT ORDER BY Id ASC";

        /// <summary>
        /// Returns every diagnostic test in RowNumber order as Number, Description,
        /// MinimumReleaseSupported and BroadUsage.
        /// </summary>
        public static readonly string GetDiagnosticTestsQuery = "SELECT Number, Description, MinimumReleaseSupported, BroadUsage " +
                                                                "FROM GGP08DSCL ORDER BY RowNumber ASC";

        /// <summary>
        /// Aliases GGP99LINK columns to the same four names that GetDiagnosticTestsQuery returns,
        /// with BroadUsage fixed to the literal 'Legacy'. A reader keyed by column name can
        /// therefore handle both result sets, and this one adds ECUNumber and ECUAddress. A module
        /// type with several GGP10VLNK rows yields several rows.
        /// </summary>
        public static readonly string GetLegacyDiagnosticTestsQuery = "SELECT P.ModuleType AS Number, P.ProductKeyword AS Description, " +
                                                                   "P.MinimumReleaseSupported AS MinimumReleaseSupported, 'Legacy' AS BroadUsage, " +
                                                                   "T.Number AS ECUNumber, T.Address AS ECUAddress " +
                                                                   "FROM GGP99LINK P JOIN GGP10VLNK T ON P.ModuleType = T.ModuleType " +
                                                                   "ORDER BY P.RowNumber ASC";

        /// <summary>
        /// Driven from GGP04FTMP, with LEFT JOINs so that each template row survives even without a
        /// matching feature or GGP08SENS row. TotalFeatures is a scalar subquery counting all
        /// GGP08SENS rows, so it carries the same value on every row and ignores the joins.
        /// GGP08SENS.Description is selected twice, the second time under the name
        /// ParameterDescription.
        /// </summary>
        public static readonly string GetPrintableFeaturesQuery = "SELECT GGP04FTMP.DisplayName, '', GGP04FTMP.PrintAlways, " +
                                                                  "GGP04FTMP.Type, GGP04FTMP.ECUTypeNumber, GGP04FTMP.ParameterNumber, " +
                                                                  "GGP04FTMP.DropdownOptions, GGP08SENS.Number, GGP08SENS.Description, " +
                                                                  "GGP08SENS.Description AS ParameterDescription, (SELECT COUNT(*) " +
                                                                  "FROM GGP08SENS) AS TotalFeatures " +
                                                                  "FROM GGP04FTMP LEFT JOIN GGP02FNPM AS FEAT " +
                                                                  "ON GGP04FTMP.FeatureId = FEAT.ItemId " +
                                                                  "LEFT JOIN GGP08SENS ON FEAT.RowNumber = GGP08SENS.RowNumber";

        /// <summary>
        /// Starts from GGP03SFTP and matches GGP04FTMP on DisplayName = FeatureConfigName. All
        /// joins are LEFT, so a template entry with no match still returns a row with NULLs.
        /// SortIndex is returned, but this query does not use it to order the rows. TotalFeatures
        /// again counts every GGP08SENS row.
        /// </summary>
        public static readonly string GetTemplatePrintableFeaturesQuery = "SELECT GGP03SFTP.FeatureId, GGP03SFTP.DisplayName, " +
                                                                          "GGP03SFTP.PrintAlways, GGP03SFTP.SortIndex, " +
                                                                          "GGP04FTMP.Type, GGP04FTMP.ECUTypeNumber, GGP04FTMP.ParameterNumber, " +
                                                                          "GGP04FTMP.DropdownOptions, GGP08SENS.Number, GGP08SENS.Description, " +
                                                                          "GGP08SENS.Description AS ParameterDescription, (SELECT COUNT(*) " +
                                                                          "FROM GGP08SENS) AS TotalFeatures FROM GGP03SFTP " +
                                                                          "LEFT JOIN GGP04FTMP ON GGP03SFTP.DisplayName = GGP04FTMP.FeatureConfigName " +
                                                                          "LEFT JOIN GGP02FNPM AS FEAT ON GGP04FTMP.FeatureId = FEAT.ItemId " +
                                                                          "LEFT JOIN GGP08SENS ON FEAT.RowNumber = GGP08SENS.RowNumber";
        
        /// <summary>
        /// The single ? marker binds P.Id. The LEFT JOIN to GGP17SYDF can produce one row per
        /// variant, and GROUP BY P.Id collapses these to one row per system, since no V column is
        /// selected.
        /// </summary>
        public static readonly string GetSystemInformationQuery = "SELECT P.Id, P.Description as Description, P.Er as StandardRating, " +
                                                                  "P.EmergencyEr as EmergencyRating, P.ProductDescription as ProductDescription, " +
                                                                  "P.FaultGroup AS FaultGroup, P.FaultGroup2 AS FaultGroup2, " +
                                                                  "P.FaultGroup3 AS FaultGroup3, P.EngineSerialPattern as EngineSerialPattern, " +
                                                                  "P.ModuleType as ModuleType FROM GGP12SYST P LEFT JOIN GGP17SYDF V " +
                                                                  "ON P.Id = V.SysId where P.Id = ? GROUP BY P.Id";

        /// <summary>
        /// Returns, with no parameters, systems that have a GGP17SYDF row whose VariantNumber is 0.
        /// There is no GROUP BY, so a system with several variant-0 rows is repeated.
        /// </summary>
        public static readonly string GetPrimaryProductInformationQuery = "SELECT P.Id AS Id, P.Description AS Description, " +
                                                                          "P.Er as StandardRating, P.EmergencyEr as EmergencyRating, " +
                                                                          "P.ProductDescription as ProductDescription, " +
                                                                          "P.FaultGroup as Faultgroup, P.FaultGroup2 as FaultGroup2, " +
                                                                          "P.FaultGroup3 as FaultGroup3, " +
                                                                          "P.EngineSerialPattern as EngineSerialPattern, " +
                                                                          "P.ModuleType as ModuleType FROM GGP12SYST P INNER JOIN GGP17SYDF S " +
                                                                          "ON P.Id = S.SysId WHERE S.VariantNumber = 0";

        /// <summary>
        /// Returns SimulatorSystem from every GGP99LINK row, unordered and without removing
        /// duplicates.
        /// </summary>
        public static readonly string GetSimulatorInformationsQuery = "SELECT SimulatorSystem FROM GGP99LINK";

        /// <summary>
        /// The join condition to GGP12SYST is written in the WHERE clause instead of an ON clause.
        /// The single ? marker binds the SimulatorSystem value. PowerOnCountTestId comes back under
        /// the name PowerOnCountTestDescription, so readers that look columns up by name must use
        /// that alias.
        /// </summary>
        public static readonly string GetSimulatorInformationsByNameQuery = "SELECT GGP17SYDF.VariantDescription, GGP17SYDF.SRS, " +
                                                                             "GGP17SYDF.SimulatedMemoryAddress, GGP17SYDF.VariantNumber, " +
                                                                             "GGP17SYDF.PowerOnCountTestId AS PowerOnCountTestDescription, " +
                                                                             "GGP17SYDF.SysId FROM GGP17SYDF INNER JOIN GGP12SYST " +
                                                                             "where GGP12SYST.Id = GGP17SYDF.SysId AND SimulatorSystem = ?";

        /// <summary>
        /// The same {0} item appears three times, and one string.Format argument fills all three IN
        /// lists. For example, "1,2" gives V.ECUTypeNumber IN (1,2) in each branch. Each branch
        /// drops both SQL NULLs and the literal text '(null)'. UNION merges FaultGroup, FaultGroup2
        /// and FaultGroup3 into a single column and removes duplicate values.
        /// </summary>
        public static readonly string GetFaultGroupForAllECUTypeQueryFormat = @"
SELECT S.FaultGroup
FROM GGP12SYST S
JOIN GGP17SYDF V ON S.Id = V.SysId
WHERE S.FaultGroup != '(null)' AND V.ECUTypeNumber IN ({0}) AND S.FaultGroup IS NOT NULL

UNION

SELECT S.FaultGroup2
FROM GGP12SYST S
JOIN GGP17SYDF V ON S.Id = V.SysId
WHERE S.FaultGroup2 != '(null)' AND V.ECUTypeNumber IN ({0}) AND S.FaultGroup2 IS NOT NULL

UNION

SELECT S.FaultGroup3
FROM GGP12SYST S
JOIN GGP17SYDF V ON S.Id = V.SysId
WHERE S.FaultGroup3 != '(null)' AND V.ECUTypeNumber IN ({0}) AND S.FaultGroup3 IS NOT NULL";

        /// <summary>
        /// $COLUMN$ is not a string.Format item. It stands where a GGP09DTCF column name belongs,
        /// so the text has to be rewritten with a real column name before it runs. The ? marker
        /// then binds the value compared against that column. Special features are matched through
        /// GGP09DTCF.SpecialFeatureResourceId = S.RowNumber.
        /// </summary>
        public static readonly string GetSpecialFeatureInfoByResourceQueryFormat = @"
SELECT S.id AS Id, S.Description AS Description , S.blockdiscovery AS BlockDiscovery
FROM GGP06SPFT S JOIN GGP09DTCF F ON F.SpecialFeatureResourceId = S.RowNumber 
WHERE F.$COLUMN$ = ? ";

        /// <summary>
        /// Has the same shape and $COLUMN$ handling as GetSpecialFeatureInfoByResourceQueryFormat,
        /// but reads GGP08DSCL and returns the test Number as Id through the same
        /// SpecialFeatureResourceId link.
        /// </summary>
        public static readonly string GetDiagnosticTestInfoByResourceQueryFormat = @"
SELECT S.Number AS Id, S.Description AS Description
FROM GGP08DSCL S JOIN GGP09DTCF F ON F.SpecialFeatureResourceId = S.RowNumber 
WHERE F.$COLUMN$ = ? ";
    }
}
