namespace BelneLin.Database {
    using System;
    using GALVETIX.Description;
    using BelneLin.Properties;

    /// <summary>
    /// Описывает версию базы данных.
    /// </summary>
    public class DbVersion : IEquatable<DbVersion>, IComparable {
        #region Static and constants

        // Результат сравнения версий разных приложений, когда сравнивать нельзя.
        private const int ComparableAppIdDifferent = -2;

        /// <summary>
        /// Номер версии.
        /// </summary>
        private readonly Version version;

        /// <summary>
        /// Идентификатор приложения.
        /// </summary>
        private readonly string appId;
        #endregion

        #region Properties

        /// <summary>
        /// Получает номер версии.
        /// </summary>
        public Version Version {
            get {
                return this.version;
            }
        }

        /// <summary>
        /// Получает идентификатор приложения.
        /// </summary>
        public string AppId {
            get {
                return this.appId;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DbVersion"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="appId">The application identifier.</param>
        /// <exception cref="System.ArgumentNullException">version</exception>
        public DbVersion(Version version, string appId) {
            if (version == null) {
                throw new ArgumentNullException("version");
            }

            this.version = version;
            // A null or empty id both become the configured default, so versions built with either
            // one compare equal.
            this.appId = appId;

            // Если название не указано, то указываем по умолчанию.
            if (string.IsNullOrEmpty(this.appId)) {
                this.appId = Config.DatabaseVersionName;
            }
        }

        #region IEquatable members

        /// <summary>
        /// Checks equals to objects.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="DbVersion" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(DbVersion other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            if (!Equals(other.version, this.version)) {
                return false;
            }

            // Ids are matched case-sensitively here, unlike CompareTo, which ignores case.
            if (!Equals(other.appId, this.appId)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks equals to objects.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // An exact type test, so an instance of a derived class never equals a DbVersion
            // through this overload.
            if (obj.GetType() != typeof(DbVersion)) {
                return false;
            }

            return this.Equals((DbVersion)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode() {
            // Multiplying by 397 spreads the version bits before the id hash is mixed in. The id
            // hash is case-sensitive, which agrees with Equals.
            return ((this.version != null ? this.version.GetHashCode() : 0) * 397) ^ (this.appId != null ? this.appId.GetHashCode() : 0);
        }

        public static bool operator ==(DbVersion left, DbVersion right) {
            // Static object.Equals returns true when both sides are null and false when only one
            // is; otherwise it calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(DbVersion left, DbVersion right) {
            return !Equals(left, right);
        }
        #endregion

        #region IComparable members

        /// <summary>
        /// Compares the current object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns></returns>
        /// <exception cref="T:System.ArgumentException">
        ///   <paramref name="obj" /> is not the same type as this instance.
        /// </exception>
        public int CompareTo(object obj) {
            // Если второй объект не указан, то текущий больше по умолчанию.
            if (obj == null)
                return 1;

            DbVersion dbVersion = obj as DbVersion;

            // Сравнивать можно только с объектом того же типа.
            if (dbVersion == null)
                throw new ArgumentException(string.Format(Resources.Exception_ArgumentMusBe, this.GetType().Name));

            // Если названия разные, то версии сравнивать нельзя.
            if (string.Compare(this.AppId, dbVersion.AppId, StringComparison.InvariantCultureIgnoreCase) != 0)
                return ComparableAppIdDifferent;

            // This line is reached only when the ids match ignoring case, and Equals matches them
            // exactly, so a zero here need not mean equal. Version yields -1, 0 or 1, so callers
            // must test for exactly -2 to detect different applications; a sign check reads -2 as
            // older.
            return this.Version.CompareTo(dbVersion.Version);
        }

        #endregion

        /// <summary>
        /// Sets object to string.
        /// </summary>
        /// <returns>Строка.</returns>
        public override string ToString() {
            // The application id is left out, so versions of different applications can print
            // alike.
            return this.Version.ToString();
        }
    }
}
