/*
 * Immutable holder pairing one script with the version it starts from and the version it produces;
 * upgrade steps and the create script both travel as this type, and Create records NewVersion
 * after running Script.
 */
using System;

namespace BelneLin.Database.DbUpgrade
{
    public class ScriptInfo
    {
        private Version m_oldVersion;
        private Version m_newVersion;
        private string m_script;

        public ScriptInfo(Version oldVersion, Version newVersion, string script)
        {
            m_oldVersion = oldVersion;
            m_newVersion = newVersion;
            m_script = script;
        }

        public Version OldVersion
        {
            get { return m_oldVersion; }
        }

        public Version NewVersion
        {
            get { return m_newVersion; }
        }

        public string Script
        {
            get { return m_script; }
        }
    }
}
