/*
 * Prepares the query results behind the project grid in two data sets held by DBManager, the RS1
 * one and the RET one. Each result is cached under a table name and is queried only when that
 * table is absent. executeBatchOfRS1Query must run before executeBatchOfRETQuery, because the RET
 * grid query is built from the RS1 table of shown maps, one joined column per map.
 * deleteRETProject removes RET projects and lowers the stored project count.
 * returnCorrespondingDataForProject reloads one project's values with a formatted column and
 * refreshes the map table for the workbook's active map.
 */
using ProjectForm.Model.Database;
using ProjectForm.Model.Tools;
using System.Data;

namespace ProjectForm.Model.Data {
    /// <summary>
    /// This class is responsible to manage all the logique for what user is currently searching in the
    /// current databases. We are going to introduce the two principal databases that we are going to treat
    /// in that class. The first one as much the informations stored in RETScreen.hlp explains itself, 
    /// RETScreen 1.0. The second one is the private database that is making the user to call a
    /// RETScreen range name and get the information associated directly to the RETScreen wb.
    /// This class is a SINGLETON we are going to access himby the following call:
    /// DataManager.getInstance()
    /// </summary>
    public class DataManager {
        // These constants are very important, because they are just reference to database call. If you look in the rs1.mdb database
        // we have already implemeted different query to optimize the call to the database. This constant enable to make the difference
        // between what portion of the result set you want to get

        // The Map Name for older database is named Beta public release 2007-08-13, because this text was displayed in the RETScreen.wb before the new code was
        // entrered resulted in a new column inside projectMapData table

        #region Attributes

        public const string OLDER_MAP_NAME = "Beta public release 2007-08-13";

        /// <summary>
        /// This constant give us the result set of all the map that are showned in the project grid
        /// </summary>
        public const string STR_SHOWN_MAP_DATA = "MapData";

        /// <summary>
        /// This constant give us the result set of all the map that are available in one RETScreen Version
        /// </summary>
        public const string STR_COMPLETE_MAP_DATA = "CompleteMapData";

        /// <summary>
        /// This constant give us the result set of all the project that are showned in the project grid
        /// </summary>
        public const string STR_SHOWN_PROJECT_DATA = "ProjectData";

        /// <summary>
        /// This constant give us the result set of one project, in which are listed all the value realted to the worksheet
        /// </summary>
        public const string STR_COMPLETE_PROJECT_DATA = "CompleteProjectData";

        /// <summary>
        /// This constant give us the result set of all the template that are showned in the project grid
        /// </summary>
        public const string STR_SHOWN_TEMPLATE_DATA = "TemplateData";

        /// <summary>
        /// This constant are appending only into the retscreenVersion database, because we need to have the id of the
        /// help file in order to create a dynamic query (the query is depending of the number of project model).
        /// </summary>
        private const int INT_HELPFILE_MAPID = 19;

        /// <summary>
        /// This constant is used only with the retscreenVersion database, but it s for refering to all the information that are associated
        /// to one project model.
        /// </summary>
        public const string STR_PROJECT_TYPE = "ProjectType";

        /// <summary>
        /// This constant is used only with the retscreenVersion database, for getting all the language that has been implemented in RETScreen
        /// </summary>
        public const string STR_LANGUAGE_DATA = "LanguageData";

        /// <summary>
        /// This constant is used only with the retscreenVersion database, for getting all the name value for one language column
        /// </summary>
        public const string STR_LANGUAGE_NAME = "LanguageName";

        /// <summary>
        /// Table name for the cached projectCount row of the RET Parameter table; deleteRETProject
        /// sends its count update through the same name.
        /// </summary>
        public const string STR_DATABASE_PARAMETER = "Parameter";

        /// <summary>
        /// This attribute is needed to have the singleton
        /// </summary>
        private static DataManager dtmInstance;

        /// <summary>
        /// True only while executeBatchOfRS1Query is running; read through getExecutingRS1Query.
        /// </summary>
        private bool isExecutingRS1Query;
        /// <summary>
        /// This attribute avoids the recalling of the query byTexte/Numeric.. in the
        /// rs1dataset when the user is toggling the different type of query
        /// </summary>
        private bool isExecutingRETQuery;

        #endregion Attributes

        /// <summary>
        /// The private constructor allow us to initalize all the values that are in attributes
        /// </summary>
        private DataManager() {
            this.isExecutingRETQuery = false;
            this.isExecutingRS1Query = false;
        }

        /// <summary>
        /// This method initialize the singleton if it has not already been intiliazed
        /// </summary>
        /// <returns>the instance to this class which is Singleton of that type DataManager</returns>
        public static DataManager getInstance() {
            if (DataManager.dtmInstance == null) {
                DataManager.dtmInstance = new DataManager();
            }
            return DataManager.dtmInstance;
        }

        /// <summary>
        /// This method enable to get all the information that takes time to answer from the rs1.mdb 
        /// database. This method must be called whenever we go inside the Projects-Database tools thus
        /// the database has already been opened. 
        /// </summary>
        public void executeBatchOfRS1Query() {
            string queryToShownMapWithinGrid = "";
            string queryToShownProjectWithinGrid = "";
            string queryToFindLanguageData = "";
            string queryToFindLanguageName = "";
            string queryToShownTemplateWithinGrid = "";

            // Raised for the whole batch so that getExecutingRS1Query reports true while the slow
            // queries run; it is lowered again at the end.
            this.isExecutingRS1Query = true;

            // Each table is queried only if it is missing from the RS1 data set, so once a batch
            // has filled it, later calls reuse the cached rows. The map table read here is also
            // what executeBatchOfRETQuery turns into columns.
            if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_SHOWN_MAP_DATA] == null) {
                queryToShownMapWithinGrid = "SELECT id, name FROM ProjectMapData WHERE OrderInGrid IS NOT NULL AND ShowInGrid ORDER BY OrderInGrid;";
                DBManager.getInstance().getRS1DataSet(queryToShownMapWithinGrid, DataManager.STR_SHOWN_MAP_DATA);
            }

            if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_SHOWN_PROJECT_DATA] == null) {
                queryToShownProjectWithinGrid = "SELECT DISTINCT * FROM ShowProjectData ORDER BY projectOrder, type, projectName, projectLocation, climateDataLocation;";
                DBManager.getInstance().getRS1DataSet(queryToShownProjectWithinGrid, DataManager.STR_SHOWN_PROJECT_DATA);
            }

            if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_SHOWN_TEMPLATE_DATA] == null) {
                queryToShownTemplateWithinGrid = "SELECT DISTINCT * FROM ShowTemplateData ORDER BY projectOrder, type, projectName, projectLocation, climateDataLocation;";
                DBManager.getInstance().getRS1DataSet(queryToShownTemplateWithinGrid, DataManager.STR_SHOWN_TEMPLATE_DATA);
            }

            if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_LANGUAGE_NAME] == null) {
                queryToFindLanguageName = "SELECT * FROM [String] WHERE id = \"dnsohrew2n3\";";
                DBManager.getInstance().getRS1DataSet(queryToFindLanguageName, DataManager.STR_LANGUAGE_NAME);
            }

            if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_LANGUAGE_DATA] == null) {
                LanguageTool.languageExist(DBManager.getInstance().getLanguage());
                // Always selects id and English. A column named after the current language is
                // added only when LanguageTool knows that language and it is not English in any
                // letter case. With French this gives SELECT id, English, French FROM [String]
                // ORDER BY English; with English or an unknown language only id and English are
                // read, so the English column is never requested twice.
                queryToFindLanguageData = "SELECT id, English" +
                    ((LanguageTool.languageExist(DBManager.getInstance().getLanguage()) &&
                            !DBManager.getInstance().getLanguage().ToLower().Equals("English".ToLower())) ?
                            ", " + DBManager.getInstance().getLanguage() + " " : " ") +
                    "FROM [String] ORDER BY English;";
                DBManager.getInstance().getRS1DataSet(queryToFindLanguageData, DataManager.STR_LANGUAGE_DATA);
            }

            this.isExecutingRS1Query = false;
        }

        /// <summary>
        /// This method enable to get all the information that take some time to answer this question from the RETScreen
        /// wb itself.This method must be called whenever we toogle from one button to another in 
        /// order to optimize the time where this query is executed. In order to avoid the recalling of this
        /// method we are going to secure the query itself by the following boolean isExecutingRETQuery.
        /// </summary>
        public void executeBatchOfRETQuery() {
            string queryToShownProjectWithinGrid = "";
            string queryToGetAllParameters = "";
            // Start character for table aliases. For the n-th map the alias is the letter 'a' + n
            // % 26 repeated n / 26 + 1 times: map 0 gets a, map 25 gets z, map 26 gets aa, map 27
            // gets bb and map 52 gets aaa. Aliases are always one repeated letter, so they never
            // equal pdMain or hf.
            int iIntegerConverter = 'a';//were gonna begin to column named aa;bb;cc... (~ good as long as we are tolking about 52 projects multipled by the map inside RETScreen)
            int iCurrentAlphaNumericTable = 0;
            string queryToAppendMapData = "";
            string queryWhichComparesDifferentMap = "";
            string queryWhichJoinsTogetherDifferentMap = "";

            string sTableName = "";

            this.isExecutingRETQuery = true;

            // The grid query is rebuilt only when the RET data set holds no project table. It
            // loops over the RS1 shown-map table, which is null unless executeBatchOfRS1Query has
            // run.
            if (DBManager.getInstance().getRETDataSet().Tables[DataManager.STR_SHOWN_PROJECT_DATA] == null) {
                queryToAppendMapData = "SELECT DISTINCT pdMain.projectId, hf.helpId, \"\" AS projectOrder";
                queryWhichComparesDifferentMap = " FROM (";
                // Base of the join: every project id from ProjectData, left-joined to its help id,
                // which is the cell value stored under INT_HELPFILE_MAPID. The left join keeps
                // projects that lack that value.
                queryWhichJoinsTogetherDifferentMap = "ProjectData AS pdMain " +
                    "LEFT JOIN (SELECT pd.projectId, cellValue AS helpId FROM ProjectData pd WHERE mapId = " + DataManager.INT_HELPFILE_MAPID + ") AS hf " +
                    "ON pdMain.projectId = hf.projectId) ";

                // Each shown map adds one selected column named after the map and one left join
                // that picks that map's cell value for each project. A project missing a value
                // still gets a row, with that column empty.
                foreach (DataRow drSelectMap in DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_SHOWN_MAP_DATA].Rows) {
                    sTableName = "";
                    for (int i = 0; i < (iCurrentAlphaNumericTable / 26) + 1; i++) {
                        sTableName += ((char)(iIntegerConverter + (iCurrentAlphaNumericTable % 26)));
                    }
                    queryToAppendMapData += ", " + sTableName + "." + drSelectMap["name"];
                    // The opening parenthesis in FROM ( plus one per map match the closing
                    // parenthesis after the help join and after each map join, so every join is
                    // nested inside the next.
                    queryWhichComparesDifferentMap += "(";
                    queryWhichJoinsTogetherDifferentMap += "LEFT JOIN (SELECT pd.projectId, cellValue AS " + drSelectMap["name"] + " FROM ProjectData pd WHERE mapId = " + drSelectMap["id"] + ") AS " + sTableName + " ON pdMain.projectId = " + sTableName + ".projectId) ";
                    iCurrentAlphaNumericTable++;
                }
                // With two maps, id 3 named Power and id 5 named Cost, this reads SELECT DISTINCT
                // pdMain.projectId, hf.helpId, "" AS projectOrder, a.Power, b.Cost FROM
                // (((ProjectData AS pdMain LEFT JOIN ... AS hf ON ...) LEFT JOIN (... WHERE mapId
                // = 3) AS a ON ...) LEFT JOIN (... WHERE mapId = 5) AS b ON ...);
                queryToShownProjectWithinGrid = queryToAppendMapData + queryWhichComparesDifferentMap + queryWhichJoinsTogetherDifferentMap + ";";

                DBManager.getInstance().getRETDataSet(queryToShownProjectWithinGrid, DataManager.STR_SHOWN_PROJECT_DATA);
            }

            if (DBManager.getInstance().getRETDataSet().Tables[DataManager.STR_DATABASE_PARAMETER] == null) {
                // Caches the projectCount row under STR_DATABASE_PARAMETER, the name
                // deleteRETProject later updates through.
                queryToGetAllParameters = "SELECT * FROM Parameter WHERE name = \"projectCount\";";
                DBManager.getInstance().getRETDataSet(queryToGetAllParameters, DataManager.STR_DATABASE_PARAMETER);
            }

            this.isExecutingRETQuery = false;
        }

        /// <summary>
        /// This method is used to check if the method is already in process
        /// </summary>
        /// <returns>True is datagrid are broking due to the long time response from the database; false otherwise</returns>
        public bool getExecutingRS1Query() {
            return this.isExecutingRS1Query;
        }

        /// <summary>
        /// True only while executeBatchOfRETQuery is running; the counterpart of
        /// getExecutingRS1Query.
        /// </summary>
        public bool getExecutingRETQuery() {
            return this.isExecutingRETQuery;
        }

        /// <summary>
        /// If the user wants to delete whatever sort of project, this one are fetch inside the RETScreen worksheet thus
        /// the user does not have the possibility to delete data that are contained in the RETScreen.mdf inside the resource folder.
        /// </summary>
        /// <param name="sBatchOfProjectId">This string is a concatenation of all the id separated by a coma</param>
        /// <returns>The dataset that are related to the write process into the RETscreen worksheet</returns>
        public DataSet deleteRETProject(string sBatchOfProjectId) {
            int iBatchItemCounter = 0;
            string sQuery = "";
            string sBatchOfQuery = "";
            // The ids are split on commas. Entries that do not parse as a long, such as the empty
            // entry after a trailing comma, are skipped and not counted. long.TryParse accepts
            // surrounding spaces, so "12, 15" yields both ids.
            string[] saBatchOfId = sBatchOfProjectId.Split(',');

            //this query deletes physically the project, meaning that is removed from the worksheet itself
            sQuery = "DELETE FROM ProjectData WHERE";
            foreach (string sProjectId in saBatchOfId) {
                long lProjectId;
                if (!long.TryParse(sProjectId, out lProjectId)) {
                    continue;
                }
                iBatchItemCounter++;
                // The first parsed id is preceded by a space and later ones by OR. "12,abc,15"
                // gives DELETE FROM ProjectData WHERE ProjectId = 12 OR ProjectId = 15; with a
                // counter of 2.
                sBatchOfQuery += (sBatchOfQuery.Equals("") ? " " : " OR ") + "ProjectId = " + lProjectId;
            }
            sQuery += sBatchOfQuery + ";";
            // With no id parsed the WHERE clause would be empty, so nothing is deleted.
            if (iBatchItemCounter > 0)
                DBManager.getInstance().getRETDataSet(sQuery, DataManager.STR_SHOWN_PROJECT_DATA);

            //this query deletes physically the parameter so the program can correctly rebuild the method 
            //getRETDataSet() in DBManager
            sQuery = "UPDATE Parameter SET [Value] = [Value]-" + iBatchItemCounter + " WHERE name = \"projectCount\";";
            DBManager.getInstance().getRETDataSet(sQuery, DataManager.STR_DATABASE_PARAMETER);

            return DBManager.getInstance().getRETDataSet();
        }

        /// <summary>
        /// This method enable to find the corresponding data for a selected project. It call directly the DBManger in order to get the result set that
        /// are realted to RETScreen worksheet. Due to the different selected project in the database we call each execution of this method the RETScreen itself.
        /// </summary>
        /// <param name="sProjectId">The id that are associated to a project type</param>
        /// <returns>The dataset that are associated to the selecting process</returns>
        public DataSet returnCorrespondingDataForProject(string sProjectId, bool isFromRS1, bool isTemplate, bool isTranslating) {
            return this.returnCorrespondingDataForProject(sProjectId, isFromRS1, isTemplate, isTranslating, "English");
        }

        public DataSet returnCorrespondingDataForProject(string sProjectId, bool isFromRS1, bool isTemplate, bool isTranslating, string sOriginalLanguage) {
            string sUnFormattedValue = "";

            string sMapActiveName = "";
            long lProjectId;
            // If the id does not parse, TryParse leaves lProjectId at 0 and the query asks for
            // projectId = 0; only a parsed number is ever placed in the SQL.
            long.TryParse(sProjectId, out lProjectId);
            // formattedValue starts as an empty text column that the loop below fills. Templates
            // are read from ProjectTemplates only for RS1; a RET template is read from ProjectData
            // like any other project.
            string sQuery = "SELECT mapId, cellValue AS unformattedValue, \"\" AS formattedValue FROM " +
                (isTemplate && isFromRS1 ? "ProjectTemplates " : "ProjectData ") +
                "WHERE projectId = " + lProjectId + " ORDER BY mapId;";

            DataSet dsCorrespondingProject;
            if (isFromRS1) {
                // The values table is reused for every project, so its rows are cleared before the
                // new query runs and the previously loaded project's values are not left alongside
                // the new ones.
                if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_COMPLETE_PROJECT_DATA] != null) {
                    DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_COMPLETE_PROJECT_DATA].Clear();
                }
                dsCorrespondingProject = DBManager.getInstance().getRS1DataSet(sQuery, DataManager.STR_COMPLETE_PROJECT_DATA);
            } else {
                if (DBManager.getInstance().getRETDataSet().Tables[DataManager.STR_COMPLETE_PROJECT_DATA] != null) {
                    DBManager.getInstance().getRETDataSet().Tables[DataManager.STR_COMPLETE_PROJECT_DATA].Clear();
                }
                dsCorrespondingProject = DBManager.getInstance().getRETDataSet(sQuery, DataManager.STR_COMPLETE_PROJECT_DATA);
            }

            foreach (DataRow drCorrespondingProject in dsCorrespondingProject.Tables[DataManager.STR_COMPLETE_PROJECT_DATA].Rows) {

                // When translating, the unformatted value is translated. If that yields an empty
                // string, or translation is off, formattedValue falls back to the plain
                // unformatted value.
                if (isTranslating) {
                    sUnFormattedValue = LanguageTool.translateWordWithAnotherWord(LanguageTool.unformatValue(drCorrespondingProject["unformattedValue"].ToString()).ToString());
                } else {
                    sUnFormattedValue = "";
                }
                drCorrespondingProject["formattedValue"] = (sUnFormattedValue.Equals("") ? LanguageTool.unformatValue(drCorrespondingProject["unformattedValue"].ToString()) : sUnFormattedValue);

            }

            // The map table is likewise cleared and queried again on every call, because it
            // depends on the workbook's active map at that moment.
            if (DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_COMPLETE_MAP_DATA] != null) {
                DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_COMPLETE_MAP_DATA].Clear();
            }

            {
                string activeMap = RETScreenWorkbook.getInstance().getActiveMap();
                // The active map name becomes a column name inside [ ] delimiters. It is used only
                // when it is non-empty and free of brackets, which would end the identifier early;
                // otherwise the column named by OLDER_MAP_NAME is read.
                if (activeMap.Length > 0 && activeMap.IndexOfAny(new char[] { '[', ']' }) < 0) {
                    sMapActiveName = activeMap;
                } else {
                    sMapActiveName = OLDER_MAP_NAME;
                }

                // Keeps only maps whose code in the chosen column is not empty, ordered by id, and
                // exposes that code as mapCode.
                sQuery = "SELECT id, name, [" + sMapActiveName + "] AS mapCode FROM ProjectMapData WHERE [" + sMapActiveName + "] <> \"\" ORDER BY id;";
                DBManager.getInstance().getRS1DataSet(sQuery, DataManager.STR_COMPLETE_MAP_DATA);

                // The RS1 data set is returned in both cases. It holds the refreshed map table,
                // while the project values sit in whichever data set isFromRS1 selected.
                return DBManager.getInstance().getRS1DataSet();
            }
        }
    }
}
