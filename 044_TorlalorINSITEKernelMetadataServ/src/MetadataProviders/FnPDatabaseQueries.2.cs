/*
 * Holds the SQL text for feature, sub-feature, parameter, map and trip-token lookups against the
 * GGP tables as static strings; nothing here executes them. Most queries use ODBC positional ?
 * markers, which bind strictly in the order they appear, so the order of values added to a command
 * must follow the order noted for each query. GetSubFeatureParentForSubFeatureQuery also carries a
 * {0} format item that has to be filled before its ? markers are bound.
 */
namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Abstract and made only of static fields, so it cannot be instantiated directly and serves
    /// only as a container of query strings.
    /// </summary>
    internal abstract class FnPDatabaseQueries {
        /// <summary>
        /// Returns Id, Description and AlgorithmId of the features linked to one parameter on one
        /// ECU type. The two ? markers bind in order: first GGP03SYFN.ParameterLink, then
        /// ECUTypeNumber. Swapping them matches other rows rather than raising an error. Rows whose
        /// GGP02FNPM.Id is -1 are excluded.
        /// </summary>
        public static readonly string GetFeaturesForECUQuery = "SELECT GGP02FNPM.Id, GGP02FNPM.Description, " +
                                                               "GGP02FNPM.AlgorithmId FROM GGP02FNPM JOIN " +
                                                               "GGP03SYFN ON GGP03SYFN.FeatureId = " +
                                                               "GGP02FNPM.ItemId WHERE GGP03SYFN.ParameterLink " +
                                                               "= ? AND GGP03SYFN.ECUTypeNumber = ? AND " +
                                                               "GGP02FNPM.Id <> -1";
        
        /// <summary>
        /// Uses the same filter, ? order and -1 exclusion as GetFeaturesForECUQuery, but also
        /// returns GTISTokenID, the option limits and the matched ParameterLink as TokenNumber. The
        /// LEFT OUTER JOINs keep a feature that has no GGP0100AR or GGP12OPTN row, and Min, Max,
        /// Increment and Default then come back as NULL. A feature with several matching option
        /// rows yields one row per match.
        /// </summary>
        public static readonly string GetAllRecordsForParameterQuery = "SELECT GGP02FNPM.Id AS Id, " +
                                                                       "GGP02FNPM.Description AS Description, " +
                                                                       "GGP02FNPM.AlgorithmId AS AlgorithmId, " +
                                                                       "GGP02FNPM.GTISTokenID AS GTISTokenID, " +
                                                                       "O.Min as Min, O.Max as Max, O.Increment as Increment, " +
                                                                       "O.Default as Default," +
                                                                       "GGP03SYFN.ParameterLink as TokenNumber " +
                                                                       "FROM GGP02FNPM JOIN GGP03SYFN ON GGP03SYFN.FeatureId = " +
                                                                       "GGP02FNPM.ItemId " +
                                                                       "LEFT OUTER JOIN GGP0100AR S ON S.OptionsId = GGP02FNPM.OptionsId " +
                                                                       "LEFT OUTER JOIN GGP12OPTN O ON O.Id = S.OptionsId " +
                                                                       "WHERE GGP03SYFN.ParameterLink = ? AND " +
                                                                       "GGP03SYFN.ECUTypeNumber = ? AND " +
                                                                       "GGP02FNPM.Id <> -1";
        
        /// <summary>
        /// Takes no parameters and lists every sub-feature with its parent. The inner-join chain
        /// runs from an option row through GGP0100AR, GGP0100TM and GGP0101TR to a token. It
        /// continues through a second GGP12OPTN, GGP0101AR, GGP0101SC and a third GGP12OPTN to an
        /// owning GGP0100AR, whose RowNumber picks the parent GGP02FNPM row, PARENTJOIN. Because
        /// every link is an inner join, a sub-feature appears only if the whole chain exists.
        /// AlgorithmId comes from the parent, not the sub-feature.
        /// </summary>
        public static readonly string GetAllRecordsForSubFeatureQuery = "SELECT GGP02FNPM.Id AS SubFeatureId, " +
                                                                        "PARENTJOIN.Id AS FeatureId, TR.RKTokenId AS TokenId, " +
                                                                        "GGP02FNPM.Description AS Description, " +
                                                                        "GGP02FNPM.GTISTokenID as GTISTokenID, " +
                                                                        "GGP02FNPM.Group as Group, " +
                                                                        "PARENTJOIN.AlgorithmId AS AlgorithmId " +
                                                                        "FROM GGP02FNPM, " +
                                                                        "GGP12OPTN AS O INNER JOIN GGP0100AR AS S " +
                                                                        "ON O.Id  = S.OptionsId INNER JOIN GGP0100TM AS T " +
                                                                        "ON S.Id = T.ArrayId INNER JOIN GGP0101TR TR " +
                                                                        "ON TR.Id = T.TokenId INNER JOIN GGP12OPTN M " +
                                                                        "on M.ItemId = TR.ItemId INNER JOIN GGP0101AR OPLINK " +
                                                                        "ON OPLINK.OptionsId = M.Id INNER JOIN GGP0101SC OPSC " +
                                                                        "ON OPSC.ConditionalQuestionId = OPLINK.Id INNER JOIN GGP12OPTN K " +
                                                                        "ON OPSC.OptionsId = K.Id INNER JOIN GGP0100AR AROWNER " +
                                                                        "ON AROWNER.OptionsId = K.Id INNER JOIN GGP02FNPM AS PARENTJOIN " +
                                                                        "ON PARENTJOIN.RowNumber = AROWNER.RowNumber WHERE GGP02FNPM.ItemId = TR.RKTokenId";
        
        /// <summary>
        /// Runs the same parent chain as GetAllRecordsForSubFeatureQuery, narrowed to one
        /// sub-feature under one parameter and ECU type. {0} takes the sub-feature's GGP02FNPM.Id
        /// through string.Format first; for example, 42 gives GGP02FNPM.Id = 42. The ? markers then
        /// bind ParameterLink and ECUTypeNumber in that order. S is left-joined, but the following
        /// inner join on S.Id drops rows that have no GGP0100AR match.
        /// </summary>
        public static readonly string GetSubFeatureParentForSubFeatureQuery = "SELECT GGP02FNPM.Id AS SubFeatureId, " +
                                                               "PARENTJOIN.Id AS FeatureId, TR.RKTokenId AS TokenId, " +
                                                               "GGP02FNPM.Description AS Description, " +
                                                               "GGP02FNPM.GTISTokenID as GTISTokenID, " +
                                                               "PARENTJOIN.AlgorithmId AS AlgorithmId " +
                                                               "FROM GGP02FNPM JOIN GGP03SYFN ON GGP03SYFN.FeatureId = " +
                                                               "GGP02FNPM.ItemId LEFT OUTER JOIN GGP0100AR S ON S.OptionsId = GGP02FNPM.OptionsId " +
                                                               "LEFT OUTER JOIN GGP12OPTN O ON O.Id = S.OptionsId INNER JOIN GGP0100TM AS T " +
                                                               "ON S.Id = T.ArrayId INNER JOIN GGP0101TR TR " +
                                                               "ON TR.Id = T.TokenId INNER JOIN GGP12OPTN M " +
                                                               "on M.ItemId = TR.ItemId INNER JOIN GGP0101AR OPLINK " +
                                                               "ON OPLINK.OptionsId = M.Id INNER JOIN GGP0101SC OPSC " +
                                                               "ON OPSC.ConditionalQuestionId = OPLINK.Id INNER JOIN GGP12OPTN K " +
                                                               "ON OPSC.OptionsId = K.Id INNER JOIN GGP0100AR AROWNER " +
                                                               "ON AROWNER.OptionsId = K.Id INNER JOIN GGP02FNPM AS PARENTJOIN " +
                                                               "ON PARENTJOIN.RowNumber = AROWNER.RowNumber WHERE GGP02FNPM.ItemId = TR.RKTokenId " +
                                                               "AND GGP03SYFN.ParameterLink = ? AND GGP03SYFN.ECUTypeNumber = ? AND GGP02FNPM.Id = {0}";

        /// <summary>
        /// Returns every ParameterLink of one feature on one ECU type; the ? markers bind
        /// GGP02FNPM.Id first and ECUTypeNumber second. A feature linked to several parameters
        /// yields several rows, and an unknown Id yields none.
        /// </summary>
        public static readonly string GetParametersForFeatureQuery = "SELECT ParameterLink FROM GGP03SYFN JOIN " +
                                                                     "GGP02FNPM ON GGP02FNPM.ItemId = GGP03SYFN.FeatureId " +
                                                                     "WHERE GGP02FNPM.Id = ? AND GGP03SYFN.ECUTypeNumber = ?";

        /// <summary>
        /// Reads a feature's GTISTokenID with the ? order feature Id, then ECUTypeNumber. The join
        /// to GGP03SYFN only restricts the result to features present for that ECU type, and the
        /// token repeats once per matching GGP03SYFN row.
        /// </summary>
        public static readonly string GetFeatureGTISTokenQuery = "SELECT GGP02FNPM.GTISTokenID FROM GGP03SYFN INNER " +
                                                                 "JOIN GGP02FNPM ON GGP02FNPM.ItemId = GGP03SYFN.FeatureId " +
                                                                 "WHERE GGP02FNPM.Id = ? AND GGP03SYFN.ECUTypeNumber = ?";

        /// <summary>
        /// Matches GetFeatureGTISTokenQuery in shape and ? order, but returns GTISEnableTokenID, so
        /// values bind the same way for both queries.
        /// </summary>
        public static readonly string GetFeatureEnableTokenQuery = "SELECT GGP02FNPM.GTISEnableTokenID FROM " +
                                                                   "GGP03SYFN JOIN GGP02FNPM ON GGP02FNPM.ItemId = GGP03SYFN.FeatureId " +
                                                                   "WHERE GGP02FNPM.Id = ? AND GGP03SYFN.ECUTypeNumber = ?";

        /// <summary>
        /// Follows the sub-feature join chain with one ? marker bound to TR.RKTokenId. Because the
        /// WHERE clause also requires GGP02FNPM.ItemId = TR.RKTokenId, the bound value selects the
        /// sub-feature whose ItemId equals it. SQLite matches identifiers case-insensitively, so
        /// o.Id refers to the alias O.
        /// </summary>
        public static readonly string GetSubFeatureGTISTokenQuery = "SELECT GGP02FNPM.GTISTokenID FROM " +
                                                                    "GGP02FNPM JOIN GGP0100AR S ON S.OptionsId = GGP02FNPM.OptionsId " +
                                                                    "LEFT OUTER JOIN GGP12OPTN O ON o.Id = S.OptionsId INNER JOIN GGP0100TM AS T " +
                                                                    "ON S.Id = T.ArrayId INNER JOIN GGP0101TR TR ON TR.Id = T.TokenId " +
                                                                    "INNER JOIN GGP12OPTN M ON M.ItemId = TR.ItemId INNER JOIN GGP0101AR OPLINK " +
                                                                    "ON OPLINK.OptionsId = M.Id INNER JOIN GGP0101SC OPSC " +
                                                                    "ON OPSC.ConditionalQuestionId = OPLINK.Id INNER JOIN GGP12OPTN K " +
                                                                    "ON OPSC.OptionsId = K.Id INNER JOIN GGP0100AR AROWNER " +
                                                                    "ON AROWNER.OptionsId = K.Id INNER JOIN GGP02FNPM AS PARENTJOIN " +
                                                                    "ON PARENTJOIN.RowNumber = AROWNER.RowNumber WHERE GGP02FNPM.ItemId = TR.RKTokenId " +
                                                                    "AND TR.RKTokenId = ?";

        /// <summary>
        /// The single ? marker selects a map by ItemId. The inner join on OptionsId yields one row
        /// per GGP12OPTN row that shares the map's OptionsId, and none when no such row exists.
        /// </summary>
        public static readonly string GetMapInfo = "SELECT M.ItemId, M.Description, D.Min, D.Max, D.Increment, " +
                                                   "D.Default, D.OptionsId FROM GGP11FLMP M INNER JOIN GGP12OPTN D " +
                                                   "ON M.OptionsId = D.OptionsId WHERE ItemId = ?";

        /// <summary>
        /// The three ? markers bind in order: TripCommandPairId, TripCommandPairsSource, then
        /// GGP02FNPM.Id. ORDER BY GGP01FMPR.RowNumber returns the tokens in that table's row order
        /// instead of an unspecified order.
        /// </summary>
        public static readonly string GetTripParameters = "SELECT TR.RKTokenId FROM GGP01FMPR INNER JOIN GGP0100AR S " +
                                                          "ON S.Id = GGP01FMPR.Id INNER JOIN GGP02FNPM ON " +
                                                          "GGP02FNPM.OptionsId = S.OptionsId INNER JOIN GGP0100TM AS T " +
                                                          "ON S.Id = T.ArrayId INNER JOIN GGP0101TR TR ON TR.Id = T.TokenId " +
                                                          "WHERE GGP01FMPR.TripCommandPairId = ? AND GGP01FMPR.TripCommandPairsSource = ? " +
                                                          "AND GGP02FNPM.Id = ? ORDER BY GGP01FMPR.RowNumber";

        /// <summary>
        /// The only ? marker binds the ECU type, and features with a NULL AlgorithmId or an Id of
        /// -1 are excluded. GGP03SYFN is left-joined, but the WHERE test on G.ECUTypeNumber rejects
        /// rows where G is missing. Only linked features return, one row per ParameterLink, which
        /// comes back as TokenNumber.
        /// </summary>
        public static readonly string GetAllRecordsForFeatureQuery = "SELECT GGP02FNPM.Id AS FeatureId, " +
                                                                     "GGP02FNPM.Description AS Description, GGP02FNPM.GTISTokenID AS GTISTokenID, " +
                                                                     "GGP02FNPM.GTISEnableTokenID AS GTISEnableTokenID, GGP02FNPM.AlgorithmId AS AlgorithmId, " +
                                                                     "G.ParameterLink AS TokenNumber FROM GGP02FNPM LEFT OUTER JOIN " +
                                                                     "GGP03SYFN G ON G.FeatureId = GGP02FNPM.ItemId " +
                                                                     "WHERE GGP02FNPM.AlgorithmId IS NOT NULL " +
                                                                     "AND G.ECUTypeNumber = ? AND GGP02FNPM.Id <> -1";
    }
}
