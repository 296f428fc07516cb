using SimpleSQL;
using UnityEngine;

public class SQL
{
    public const char defaultDelimeter = '|';
    public static string COMMAND_START_ID = "-1";


    // Device intropection vars
    private static string feature_cmd_trail = "'global_34_'";

    /// <summary>
    /// Appends three bound values as columns (parentInfoExtra, valid_features, nextcmd_trail) plus
    /// id as tid, so the WHERE clauses can refer to them. These ? come first, so callers must pass
    /// parent extra, feature string and trail prefix before the mode and trail patterns.
    /// </summary>
    private static string sql_special_vars = ", ? as parentInfoExtra, id as tid, ? as valid_features, ? as nextcmd_trail";




    // Output filters - match output redirection or Outputfilter feauture
    private static string sql_outputFilters = " OR (parentInfoExtra LIKE '%allowOutputFilter:true%' AND linkedCommandTrails LIKE '%,Outputfilter,%')";

    // a command that is not a feature does not require expansion.
    // a command that IS a feature requires that the feature is enabled by the user
    // with 'declare feature <FEATURE NAME>`
    private static string sql_featureRequiredOrNot = "valid_features LIKE '%' || SimCommandObject.command || '%' OR (SELECT count(*) FROM SimCommandInfoObject WHERE SimCommandInfoObject.command_trail = nextcmd_trail || tid AND SimCommandInfoObject.extra LIKE '%doesNotRequireFeatureEnabled:true%')  > 0";
    /// <summary>
    /// A feature row passes when it sits directly under the global feature trail, when its name
    /// appears in the enabled-feature string, or when its info object is marked
    /// doesNotRequireFeatureEnabled. Every other non-feature row passes.
    /// </summary>
    private static string sql_EnbFeature_OrNotFeature = " AND (isFeature = 0 OR (isFeature = 1 AND ((" + feature_cmd_trail + " = nextcmd_trail) OR (" + sql_featureRequiredOrNot + "))))";

    // Restricts a query to a valid set of commands.
    private static string sql_requires_feature =
         sql_EnbFeature_OrNotFeature + @" AND linkedCommandTrails LIKE ? AND ((SELECT count(*) FROM SimCommandObject WHERE linkedCommandTrails LIKE '%,' || nextcmd_trail || tid || ',%') = 0 OR ( SELECT count(*) FROM SimCommandObject WHERE linkedCommandTrails LIKE '%,' || nextcmd_trail || tid || ',%' AND (isFeature = 0 OR (isFeature = 1 AND (valid_features LIKE '%' || SimCommandObject.command || '%')))) > 0)";

    // Command tails with no info_objects will be excluded from the list of possible commands.
    private static string sql_has_command_info = " AND (SELECT count(*) FROM SimCommandInfoObject WHERE SimCommandInfoObject.command_trail = nextcmd_trail || SimCommandObject.id) > 0";
    
    // Feature commands (command cs[feature][ipv6]) only have a single information object of command, separate.from the
    // valid command tails
    private static string sql_has_command_featureInfo = " AND (SELECT count(*) FROM SimCommandInfoObject WHERE SimCommandInfoObject.command_trail = nextcmd_trail || \"feature\") > 0";



    // SQL COMMAND OBJECT STRINGS
    public static string sql_cmd_modes_concat =
        "SELECT * " + sql_special_vars + " FROM SimCommandObject WHERE " +
        "(valid_modes LIKE '%ALL%' OR valid_modes LIKE ?) " +
        sql_requires_feature +
        sql_has_command_info +
        sql_outputFilters;

    /// <summary>
    /// Same as sql_cmd_modes_concat, except that it requires an info object at the trail prefix
    /// plus "feature" instead of one for each child id.
    /// </summary>
    public static string sql_cmd_modes_feature =
        "SELECT * " + sql_special_vars + " FROM SimCommandObject WHERE " +
        "(valid_modes LIKE '%ALL%' OR valid_modes LIKE ?) " +
        sql_requires_feature +
        sql_has_command_featureInfo +
        sql_outputFilters;

    /// <summary>
    /// count(*) without GROUP BY collapses the matches into one row: totalMatches holds the number
    /// of matches and the other columns come from one of them.
    /// </summary>
    public static string sql_cmd_pr_0 = "SELECT * " + sql_special_vars + ", count(*) as totalMatches FROM SimCommandObject WHERE ";
    public static string sql_cmd_pr_1 = sql_cmd_pr_0 + "(valid_modes LIKE '%ALL%' OR valid_modes LIKE ?) AND ";
    public static string sql_cmd_pr = sql_cmd_pr_1 + "command LIKE ?" + sql_requires_feature + sql_outputFilters;
    public static string sql_cmd_pr_wExpr = sql_cmd_pr_1 + "( command LIKE ? OR isExpression = 1 )" + sql_requires_feature + sql_outputFilters;
    /// <summary>
    /// Has no mode or feature filter and uses exact equality, so it finds a command row anywhere in
    /// the database.
    /// </summary>
    public static string sql_cmd_pr_any = "SELECT *, count(*) as totalMatches FROM SimCommandObject WHERE command = ?";
    /// <summary>
    /// As sql_cmd_pr_any, among the rows of one kind: linked as a first word (trails LIKE the
    /// bound root pattern) or not, as the second value says.
    /// </summary>
    public static string sql_cmd_pr_any_kind = sql_cmd_pr_any + " AND (linkedCommandTrails LIKE ?) = ?";



    /// <summary>
    /// Has no count(*), so each match comes back as its own row, which is what ambiguity listing
    /// needs.
    /// </summary>
    public static string sql_cmd_AMB_1 = "SELECT * " + sql_special_vars + " FROM SimCommandObject WHERE (valid_modes LIKE '%ALL%' OR valid_modes LIKE ?) AND ";
    public static string sql_cmd_AMB = sql_cmd_AMB_1 + "command LIKE ?" + sql_requires_feature;
    public static string sql_cmd_pr_AMB = sql_cmd_AMB_1 + "( command LIKE ? OR isExpression = 1 )" + sql_requires_feature;



    // SQL COMMAND INFO OBJECT STRINGS
    private static string sql_info_requires_IOS = "AND (extra IS NULL OR extra NOT LIKE '%Requires%' OR extra Like ?) AND deviceSupport LIKE '%' || ? || '%'";
    /// <summary>
    /// Rows whose extra has no "Requires" always match. Otherwise extra must match the bound
    /// required-string pattern.
    /// </summary>
    private static string sql_info_requires_NX = "AND (extra IS NULL OR extra NOT LIKE '%Requires%' OR extra Like ?)";

    public static string sql_cmd_function_NX = "SELECT * FROM SimCommandInfoObject WHERE command_trail = ? " + sql_info_requires_NX + " Limit 1";
    public static string sql_cmd_function_IOS = "SELECT * FROM SimCommandInfoObject WHERE command_trail = ? " + sql_info_requires_IOS + " Limit 1";


    public static string sql_cmd_function_ALL = "SELECT * FROM SimCommandInfoObject";


    public static string sql_cmd_obj_by_id = "SELECT * FROM SimCommandObject where id = ?";
    public static string sql_cmd_features = "SELECT * FROM SimCommandObject where isFeature = 1";

    // Device intropection counts
    public static string sql_cmd_featureCount = "SELECT count(*) FROM SimCommandObject where isFeature = 1";
    public static string sql_cmd_simulator = "SELECT * FROM SimulatorInfo ORDER BY id DESC Limit 1";

    /// <summary>
    /// linkedCommandTrails is stored comma-wrapped (",id,"), so LIKE '%,id,%' matches a whole id
    /// and never part of another.
    /// </summary>
    public static string sql_cmd_insert = "INSERT INTO SimCommandObject (valid_modes, command, linkedCommandTrails) VALUES (?, ?, ?)";

}
