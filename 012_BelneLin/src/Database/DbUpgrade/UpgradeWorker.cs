/*
 * Creates, validates and upgrades a database against a target version given at construction, and
 * leaves the database-specific work to subclasses. Upgrade reads the stored version, fetches the
 * step script that starts from it, executes that script and records the step's new version. It
 * then reads the version again and repeats while the stored version is below the target, and
 * finally shrinks the database. GenerateUpgradeScript and GenerateCreateScript assemble the same
 * steps as text from the subclass's script fragments without executing them. Create runs the
 * create script in a newly created database and records its version.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using BelneLin.Properties;

namespace BelneLin.Database.DbUpgrade
{
    public abstract class UpgradeWorker
    {
        /// <summary>
        /// Target version; Validate requires the stored version to equal it, and Upgrade loops
        /// while the stored version is below it.
        /// </summary>
        private readonly DbVersionUpgrade m_dbVersion;

        protected abstract String DatabaseName { get; }

        #region Protected methods
        protected abstract string GetScriptBackupDatabase(string databaseName, string fileName);
        protected abstract string GetScriptUseDatabase(string databaseName);
        protected abstract string GetScriptComment(string comment);
        protected abstract string GetScriptCreateDatabase(string databaseName);
        protected abstract string GetScriptUpdateVersion(Version version);
        /// <summary>
        /// Text appended after each generated fragment to close it; both generators place it
        /// between every statement group.
        /// </summary>
        protected abstract string ExecuteInstruction { get;}
        protected abstract string GetScriptExecuteIfVersion(string script, Version version, string error);
        protected abstract string GetScriptExecuteInTransaction(string script, string error, string success);
        protected abstract ScriptInfo GetUpgradeScript(Version currentVersion);
        protected abstract ScriptInfo GetCreateScript();
        protected abstract void ShrinkDatabase();
        protected abstract void CreateDatabase(string databaseName);
        protected abstract void DropDatabase(string databaseName);
        protected abstract void ChangeDatabase(string databaseName);
        protected abstract bool ValidateDbSchema();
        #endregion

        #region Public methods
        public abstract DbVersion GetDbVersion();
        protected abstract void UpdateVersion(Version version);
        protected abstract void Execute(string script, CustomUpgradeAction customUpgrade, IProgress<string> progress = null);
        public abstract bool TryTestIsServerLocal(out bool result);
        public abstract bool TryTestIsLocalSystemHasSysAdminRole(out bool result);
        public abstract bool TryTestIsSqlAccountHasSysAdminRole(string login, out bool result);
        public abstract bool TryGrantSysAdminRoleToLocalSystem();
        #endregion

        protected DbVersionUpgrade DbVersion
        {
            get { return m_dbVersion; }
        }

        protected UpgradeWorker(DbVersionUpgrade dbVersion)
        {
            // Validate, Upgrade and the generators all read this target, so null is rejected at
            // once.
            if (dbVersion == null) throw new ArgumentNullException("dbVersion");
            m_dbVersion = dbVersion;
        }

        public DbValidateResults Validate()
        {
            // The schema check runs before GetDbVersion reads the version. A foreign AppId also
            // counts as an invalid database, while the right application at any other version,
            // older or newer, gives InvalidVersion.
            if (!ValidateDbSchema())
            {
                return DbValidateResults.NotValidDatabase;
            }
            var currentVer = GetDbVersion();
            if (currentVer.AppId != GALVETIX.Description.Config.DatabaseVersionName)
            {
                return DbValidateResults.NotValidDatabase;
            }
            if (!(currentVer.Equals(DbVersion)))
            {
                return DbValidateResults.InvalidVersion;
            }
            return DbValidateResults.Success;
        }

        public void Create(string databaseName, CustomUpgradeAction customUpgrade)
        {
            Create(GetCreateScript(), databaseName, customUpgrade);
        }

        internal void Create(ScriptInfo scriptInfo, string databaseName, CustomUpgradeAction customUpgrade)
        {
            // Checked before CreateDatabase, so no database is created when the script is missing.
            if (scriptInfo == null)
                throw new Exception(Resources.Info_CannotCreateDb);
            
            CreateDatabase(databaseName);
            
            // Execute gets no progress reporter here, and the version recorded is the script's
            // NewVersion.
            Execute(scriptInfo.Script, customUpgrade);
            UpdateVersion(scriptInfo.NewVersion);
        }

        public void Drop(string databaseName)
        {
            DropDatabase(databaseName);
        }

        public void Change(string databaseName)
        {
            ChangeDatabase(databaseName);
        }
        
        public void Upgrade()
        {
            Upgrade(null, null);
        }
        
        /// <summary>
        /// Upgrade database to latest version
        /// </summary>
        public void Upgrade(CustomUpgradeAction customUpgrade, IProgress<Tuple<String, String>> progress=null)
        {
            // A database from another application is refused before any step runs.
            var dbVersion = GetDbVersion();
            if (dbVersion.AppId != GALVETIX.Description.Config.DatabaseVersionName)
                throw new Exception(Resources.Info_CannotUpgradeDb);

            // Only a lower stored version triggers steps. Stored 1.2 with target 1.4 runs 1.2 to
            // 1.3 and then 1.3 to 1.4, and a stored version above the target runs none. The
            // version is re-read after each step, so the loop follows what UpdateVersion actually
            // stored.
            while (dbVersion.CompareTo(DbVersion) < 0)
            {
                //versions mismatch, do upgrade
                var scriptInfo = GetUpgradeScript(dbVersion.Version);
                if (scriptInfo == null)
                    throw new Exception(Resources.Info_CannotUpgradeDb);
                string curStep = $"Upgrading from {scriptInfo.OldVersion} to {scriptInfo.NewVersion}";
                progress?.Report(new Tuple<string, string>(curStep, ""));
                
                // Declared inside the loop, so each step's reporter captures that step's curStep
                // and pairs it with every message Execute reports.
                void progressFunc(string res)
                {
                    progress?.Report(new Tuple<string, string>(curStep, res));
                }
                
                Execute(scriptInfo.Script, customUpgrade, new Progress<string>(progressFunc));
                UpdateVersion(scriptInfo.NewVersion);
                dbVersion = GetDbVersion();
            }
            
            // Shrinking happens even when no step was needed.
            progress?.Report(Tuple.Create("Waiting for SQL Server to shrink data and log files", ""));
            
            ShrinkDatabase();
        }

        #region Upgrade Script Methods
        /// <summary>
        /// Starts from the caller's oldVersion and never calls GetDbVersion.
        /// </summary>
        public string GenerateUpgradeScript(string databaseName, DbVersion oldVersion, DbVersion newVersion)
        {
            StringBuilder sWr = new StringBuilder();

            var dbVersion = oldVersion;

            // The backup file name joins the database name and the old version, e.g. Shop and
            // 1.2.0 give Shop_1.2.0.bak.
            sWr.Append(GetScriptBackupDatabase(databaseName, databaseName+"_"+oldVersion.Version+".bak"));
            sWr.AppendLine(ExecuteInstruction);
            sWr.Append(GetScriptUseDatabase(databaseName));
            sWr.AppendLine(ExecuteInstruction);
            sWr.AppendLine();

            while (dbVersion.CompareTo(newVersion) < 0)
            {
                //versions mismatch, do upgrade
                var scriptInfo = GetUpgradeScript(dbVersion.Version);
                if (scriptInfo == null)
                    throw new Exception(Resources.Info_CannotUpgradeDb);
                sWr.AppendLine(GetScriptComment("Upgrade from " + scriptInfo.OldVersion + " to " + scriptInfo.NewVersion));
                // The step script, its terminator and the statement recording NewVersion are
                // passed together as one unit to the transaction wrapper, with failure and success
                // messages.
                var inTransaction = GetScriptExecuteInTransaction(scriptInfo.Script +
                    Environment.NewLine + ExecuteInstruction +
                    Environment.NewLine + GetScriptUpdateVersion(scriptInfo.NewVersion),
                    "Can't upgrade database from " + scriptInfo.OldVersion + " to " + scriptInfo.NewVersion,
                    "Database upgraded from " + scriptInfo.OldVersion + " to " + scriptInfo.NewVersion);

                // The wrapped step is passed to the version guard along with its OldVersion and an
                // error message.
                sWr.AppendLine(GetScriptExecuteIfVersion(inTransaction, scriptInfo.OldVersion,
                    "Can't upgrade database from " + scriptInfo.OldVersion + " to " + scriptInfo.NewVersion));
                sWr.AppendLine();
                sWr.AppendLine();
                // Advances locally to the step's NewVersion and keeps the AppId, because nothing
                // is executed between steps.
                dbVersion = new DbVersion(scriptInfo.NewVersion, dbVersion.AppId);
            }

            return sWr.ToString();
        }


        public string GenerateCreateScript(string databaseName)
        {
            StringBuilder sWr = new StringBuilder();
            // Checked before any text is produced, so a missing create script throws instead of
            // returning a partial script.
            var scriptInfo = GetCreateScript();
            if (scriptInfo == null)
                throw new Exception(Resources.Info_CannotCreateDb);
            // Both this comment and the version record take the version from the target DbVersion.
            sWr.AppendLine(GetScriptComment("Create " + DbVersion.Version));
            sWr.Append(GetScriptCreateDatabase(databaseName));
            sWr.AppendLine(ExecuteInstruction);
            sWr.Append(GetScriptUseDatabase(databaseName));
            sWr.AppendLine(ExecuteInstruction);
            sWr.AppendLine(scriptInfo.Script);
            sWr.AppendLine(ExecuteInstruction);
            sWr.AppendLine(GetScriptUpdateVersion(DbVersion.Version));
            sWr.AppendLine(ExecuteInstruction);
            return sWr.ToString();
        }
        #endregion

        /// <summary>
        /// Hook passed unchanged through Create and Upgrade to Execute; this class never calls it
        /// itself, and the parameterless Upgrade passes null.
        /// </summary>
        public delegate void CustomUpgradeAction(string script, SqlConnection connection, SqlTransaction transaction, IProgress<string> progress);
    }
}
