/*
 * Models a user or role account: login data, role assignments, permissions, and access lists for
 * services, radio groups, user groups, tags and reports. The role ID fields drive most Test*
 * checks. A value of -1 grants access or yields the permission's AdminEnabled value, -3 denies,
 * and any other value defers to Permissions or to the access collections, where an empty
 * collection means no restriction. UpdateFromRole copies one role's dispatch, admin or access part
 * onto a user. Binary Serialize and Deserialize use one fixed field order under the object lock,
 * with sections that depend on DispatcherType and RoleType, so the two must change together.
 */
using CylaVan.Objects.Policies;
using CylaVan.Objects.ServerConfig;
using GALVETIX.Lock;
using BelneLin;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Network;
using BelneLin.Objects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace CylaVan.Objects.Users
{
    public class UserInfo : SipObjectBase
    {
        // Metoda prihlasení typu UserInfo
        public AuthMethods LoginType { get; set; } = AuthMethods.UserDefined;
        // Login String identifikující uživatelský
        // účet
        public string LoginId { get; set; } = string.Empty;
        // Heslo (autorizace)
        public string Password { get; set; } = string.Empty;
        /// <summary>
        /// Each new instance gets a fresh random GUID string. Deserialize replaces it with the
        /// stored value, and only this class can set it.
        /// </summary>
        public string ServicePassword { get; private set; } = Guid.NewGuid().ToString();
        //Code for MFA server authentication
        public string Mfa { get; set; } = string.Empty;
        public MfaConfig MfaConfig { get; } = new MfaConfig();
        // přezdívka uživatele, pokud je prázdná,
        // pak se zobrazuje jméno
        private string m_caption = string.Empty;
        // Práva uživatele
        public Permissions Permissions { get; protected set; } = new Permissions();

        /// <summary>
        /// Serialized only for TagManagement users. An empty list lets TestTagAvailable allow every
        /// tag.
        /// </summary>
        public List<int> Tags { get; } = new List<int>();
        /// <summary>
        /// Keys are service system IDs and values are transmit flags. A present key allows receive,
        /// a true value also allows transmit, and an empty dictionary allows every service.
        /// </summary>
        public Dictionary<Guid, bool> AvailableServices { get; } = new Dictionary<Guid, bool>(0);
        public PolicyCondition CallAlertCondition { get; } = new PolicyCondition();
        public string PhoneNumber { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public IPAddress WebIpAddress { get; set; } = IPAddress.None;

        public UserInfo()
        {
            // Starts with an empty call alert condition, which Serialize writes as a single false
            // flag.
            CallAlertCondition.Clear();
        }

        // Konstruktor s parametry
        public UserInfo(AuthMethods loginType, string login, string password)
        {
            CallAlertCondition.Clear();
            LoginType = loginType;
            // For UserDefined logins the login string becomes Name. For other methods it goes into
            // LoginId and Name keeps its default.
            if (LoginType == AuthMethods.UserDefined)
                Name = login;
            else
                LoginId = login;
            Password = password;
        }

        // Konstruktor s parametry
        public UserInfo(AuthMethods loginType, string login, string password, string name, string caption, string description)
            : this(loginType, login, password)
        {
            // Runs after the chained constructor, so for UserDefined logins the name argument
            // overwrites the login that was put into Name there.
            Name = name;
            m_caption = caption;
            Description = description;
        }

        public UserInfo(int id)
            : this()
        {
            ID = id;
        }

        public UserInfo(UserInfo source)
            : this()
        {
            Update(source);
        }

        public UserInfo(BinaryReader reader)
        {
            // Does not chain to the parameterless constructor. Deserialize either reads or clears
            // CallAlertCondition itself.
            Deserialize(reader);
        }

        public override int ID
        {
            get => base.ID;
            set
            {
                // Only an actual change drops the cached Contact, which is built from ID and
                // Caption.
                if (base.ID != value)
                {
                    base.ID = value;
                    m_contact = null;
                }
            }
        }

        public override string Name
        {
            get => base.Name;
            set
            {
                if (base.Name != value)
                {
                    base.Name = value;
                    m_contact = null;
                }
            }
        }

        /// <summary>
        /// Built lazily from ID and Caption. The ID, Name and Caption setters reset it to null, so
        /// the next read rebuilds it from the current values.
        /// </summary>
        private ContactInfo m_contact;
        public ContactInfo Contact
        {
            get
            {
                if (m_contact is null)
                    m_contact = new ContactInfo(ContactTypes.User, ID, Caption);
                return m_contact;
            }
        }

        //Objecy of server default task
        protected const string C_SERVER_TASK = "9A53FDFA-DA2B-42AB-A487-8DCB70988437";
        protected const string C_ADMIN = "admin";

        public override ObjectType ObjectType => ObjectType.User;
        // tzv. stav uživatele v rámci None, Locked
        public DispatcherType DispatcherType { get; set; }
        public RoleTypes RoleType { get; set; }
        public bool IsLocked { get; set; }

        public virtual string Caption
        {
            get
            {
                if (string.IsNullOrEmpty(m_caption))
                    return Name;
                return m_caption;
            }
            set
            {
                if (m_caption != value)
                {
                    m_caption = value;
                    m_contact = null;
                }
            }
        }

        // true pokud má uživatel administrátorská práva.
        public virtual bool Admin
        {
            // Example: RoleDispatchId, RoleAdminId and RoleAccessId all -1 gives true. If any one
            // of them is 0, the result is false.
            get => RoleDispatchId == -1 && RoleAdminId == -1 && RoleAccessId == -1;
            set
            {
                //no uživatel nelze ODE ADMINA 
                //udělat, to už je na konfiguraci
                if (value)
                {
                    RoleDispatchId = -1;
                    RoleAdminId = -1;
                    RoleAccessId = -1;
                }
            }
        }
        /// <summary>
        /// Uses the same all-three-minus-one rule as Admin, but on the internal role IDs, which the
        /// Test methods never read.
        /// </summary>
        public bool InternalAdmin
        {
            get => InternalRoleDispatchId == -1 && InternalRoleAdminId == -1 && InternalRoleAccessId == -1;
            set
            {
                if (value)
                {
                    InternalRoleDispatchId = -1;
                    InternalRoleAdminId = -1;
                    InternalRoleAccessId = -1;
                }
            }
        }

        // Instance representing all dispatchers
        public static UserInfo AllUsers { get; } = new UserInfo() { Name = "All Dispatchers" };

        //Test whether this user is default administrator
        public bool IsMainAdmin => this.Name == C_ADMIN;

        //Test whether this user is default TASK user
        //Special server task
        public bool IsServerTask => Name == C_SERVER_TASK;

        //Test whether this user is one of default users
        public bool IsSystem => IsMainAdmin || IsServerTask;

        //Test whether this user is dispatcher user
        public bool IsDispatcher => this.DispatcherType == DispatcherType.Default && !IsServerTask;

        // Unique ID dispatch role, if -1 then admin, if zero dispatch role has not assigned
        public virtual int RoleDispatchId { get; set; }
        // Un-assignable dispatch role. It is the same for all dispatchers. Necessary for dispatcher's roles editing and saving if the role is not assigned.
        public int InternalRoleDispatchId { get; set; }

        // Unique ID adminsitration role, if -1 then admin, if zero admin role has not assigned
        public virtual int RoleAdminId { get; set; }
        // Un-assignable admin role. It is the same for all dispatchers. Necessary for dispatcher's roles editing and saving if the role is not assigned.
        public int InternalRoleAdminId { get; set; }

        // Unique ID access role, if -1 then admin, if zero access role has not assigned
        public virtual int RoleAccessId { get; set; }
        // Un-assignable access role. It is the same for all dispatchers. Necessary for dispatcher's roles editing and saving if the role is not assigned.
        public int InternalRoleAccessId { get; set; }

        public int RadioId { get; set; }
        public List<short> Reports { get; set; }
        /// <summary>
        /// Reads Timeout from the AllowCallPreemption entry in Permissions, fetched as a
        /// CallPreemptionUserPermission.
        /// </summary>
        public TimeSpan CallPreamptionTimeout
        {
            get
            {
                return Permissions.GetPermission<CallPreemptionUserPermission>(Permission.AllowCallPreemption).Timeout;
            }
        }

        private byte m_pttPriority;
        public byte PttPriority
        {
            get => m_pttPriority;
            set => m_pttPriority = value;
        }
        private bool m_useLogicalGroups;
        public bool UseLogicalGroups
        {
            // Returns false whenever RoleAccessId is -1, whatever is stored.
            // InternalUseLogicalGroups and serialization use the stored value unmasked.
            get => m_useLogicalGroups && (RoleAccessId != -1);
            set => m_useLogicalGroups = value;
        }
        public bool InternalUseLogicalGroups
        {
            get => m_useLogicalGroups;
            set => m_useLogicalGroups = value;
        }


        /// <summary>
        /// Copies one part of a role onto this user, chosen by roleType. A null role changes
        /// nothing unless applyNull is true. In that case the part is cleared, and for dispatch and
        /// admin the matching Allow permission is switched off. Any other roleType value does
        /// nothing.
        /// </summary>
        public void UpdateFromRole(UserInfo role, RoleTypes roleType, bool applyNull = false)
        {
            if (roleType == RoleTypes.Dispatch)
            {
                if (role != null)
                {
                    //dispatch
                    Permissions.SetDispatchPermissions(role.Permissions.GetPermissions(false, true, true));
                    PttPriority = role.PttPriority;                    
                }
                else if (applyNull)
                {
                    Permissions.SetDispatchPermissions(null);
                    Permissions.SetPermission(Permission.AllowDispatch, false);
                    PttPriority = 0;
                }
            }
            else if (roleType == RoleTypes.Admin)
            {
                if (role != null)
                {
                    Permissions.SetAdminPermissions(role.Permissions.GetPermissions(false, true, true));
                }
                else if (applyNull)
                {
                    Permissions.SetAdminPermissions(null);
                    Permissions.SetPermission(Permission.AllowAdministration, false);
                }
            }
            else if (roleType == RoleTypes.Access)
            {
                if (role != null)
                {
                    //access
                    AvailableServices.Clear();
                    // Each collection is cleared before copying, so entries that are not in the
                    // role do not survive. The keys come from the role's dictionaries, so Add
                    // cannot meet a duplicate.
                    foreach (var item in role.AvailableServices)
                        AvailableServices.Add(item.Key, item.Value);
                    RadioGroups.Clear();
                    foreach (var item in role.RadioGroups)
                        RadioGroups.Add(item.Key, item.Value);
                    UserGroups.Clear();
                    foreach (var item in role.UserGroups)
                        UserGroups.Add(item.Key, item.Value);
                    if (role.Reports is object) //if null then full permission -> so NOT copy
                    {
                        // Items are copied into this user's own list, so later edits to the role's
                        // list do not show up here.
                        if (Reports is null)
                            Reports = new List<short>();
                        else
                            Reports.Clear();
                        foreach (var item in role.Reports)
                            Reports.Add(item);
                    }
                    else Reports = null;
                    // Reads the role's masked getter, so a role whose RoleAccessId is -1 hands
                    // over false.
                    UseLogicalGroups = role.UseLogicalGroups;
                }
                else if (applyNull)
                    SetNullAccess();
            }
        }

        /// <summary>
        /// Leaves every access collection empty and Reports null. For a user whose RoleAccessId is
        /// neither -1 nor -3, the availability tests treat that state as unrestricted.
        /// </summary>
        public void SetFullAccess()
        {
            AvailableServices.Clear();
            RadioGroups.Clear();
            UserGroups.Clear();
            Reports = null;
            UseLogicalGroups = false;
        }

        /// <summary>
        /// Clears the same state as SetFullAccess. UpdateFromRole calls it when an access role is
        /// removed with applyNull.
        /// </summary>
        public void SetNullAccess()
        {
            AvailableServices.Clear();
            RadioGroups.Clear();
            UserGroups.Clear();
            Reports = null;
            UseLogicalGroups = false;
        }

        /// <summary>
        /// Admin users get the permission's AdminEnabled value for anything that is not a
        /// UserPermission. Otherwise the kind of permission picks which role ID decides: -3 denies,
        /// -1 yields AdminEnabled, and any other value asks Permissions. Example: an
        /// AdminPermission with RoleAdminId 5 goes to Permissions.TestPermission.
        /// </summary>
        public bool TestPermission(Permission permission)
        {
            if (Admin && permission is not UserPermission)
            {
                return permission.AdminEnabled;
            }
            if (permission is DispatchPermission)
            {
                if (RoleDispatchId == -3)
                    return false;
                else if (RoleDispatchId == -1)
                {
                    return permission.AdminEnabled;
                }
                else
                {
                    return Permissions.TestPermission(permission);
                }
            }
            else if (permission is ApplicationPermission)
            {
                // Application permissions are denied only when both the dispatch and admin roles
                // are -3. They get AdminEnabled if either role is -1.
                if (RoleDispatchId == -3 && RoleAdminId == -3)
                    return false;
                else if (RoleDispatchId == -1 || RoleAdminId == -1)
                {
                    return permission.AdminEnabled;
                }
                else
                {
                    return Permissions.TestPermission(permission);
                }
            }
            else if (permission is AdminPermission)
            {
                if (RoleAdminId == -3)
                    return false;
                else if (RoleAdminId == -1)
                {
                    return permission.AdminEnabled;
                }
                else
                {
                    return Permissions.TestPermission(permission);
                }
            }
            // UserPermission and any other kind are decided by Permissions alone.
            return Permissions.TestPermission(permission);
        }

        /// <summary>
        /// Stops at the first granted permission. An empty argument list returns false.
        /// </summary>
        public bool TestPermissionsAny(params Permission[] permissions)
        {
            foreach (var item in permissions)
            {
                if (TestPermission(item))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stops at the first denied permission. An empty argument list returns true.
        /// </summary>
        public bool TestPermissionsAll(params Permission[] permissions)
        {
            foreach (var item in permissions)
            {
                if (!TestPermission(item))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Full admins and users with admin role -1 get AdminEnabled whatever the mode, and -3
        /// denies. Otherwise TestPermission must pass, and then the stored mode must reach the
        /// requested one. Read needs nothing more, Assign accepts Assign or Full, and every other
        /// mode needs Full. Example: a stored Assign with a requested Full gives false.
        /// </summary>
        public bool TestAdminMode(AdminPermissionRW action, AdminModes mode)
        {
            if (Admin || RoleAdminId == -1)
            {
                return action.AdminEnabled;
            }
            if (RoleAdminId == -3)
                return false;

            if (!TestPermission(action))
                return false;
            AdminModes currentMode = Permissions.GetPermission<AdminPermissionRW>(action).Mode;
            switch (mode)
            {
                case AdminModes.Read:
                    {
                        return true;
                    }
                case AdminModes.Assign:
                    {
                        return currentMode == AdminModes.Assign || currentMode == AdminModes.Full;
                    }
                default:
                    {
                        return currentMode == AdminModes.Full;
                    }

            }
        }

        public bool TestAllowedReceiveAlarm(EnableReceiveAlarmPermission.ReceiveAlarmTypes type)
        {
            // Calls Permissions directly rather than TestPermission, so even admins need
            // AllowAlarmReceive granted in their own Permissions.
            if (!Permissions.TestPermission(Permission.AllowAlarmReceive))
                return false;
            if (Admin)
            {
                // Admins pass only for the All alarm type.
                return type == EnableReceiveAlarmPermission.ReceiveAlarmTypes.All;
            }
            var receiveAlarm = Permissions.GetPermission<EnableReceiveAlarmPermission>(Permission.AllowAlarmReceive).ReceiveAlarm;

            // Non-admins pass only when the configured type matches exactly.
            return receiveAlarm == type;
        }

        public Dictionary<int, bool> RadioGroups { get; } = new Dictionary<int, bool>();
        public Dictionary<int, bool> UserGroups { get; } = new Dictionary<int, bool>();

        public bool TestTagAvailable(int tagId)
        {
            // An empty tag list means every tag is available.
            return Admin || Tags.Count == 0 || Tags.Contains(tagId);
        }

        public bool TestReportAvailable(short reportType)
        {
            if (Admin || RoleAccessId == -1)
                return true;
            if (RoleAccessId == -3)
                return false;
            // Null Reports and an empty Reports list both allow every report type.
            return Reports is null || Reports.Count == 0 || Reports.Contains(reportType);
        }

        /// <summary>
        /// Receive only needs the service ID to be present as a key. The Tx variant also needs the
        /// value to be true.
        /// </summary>
        public bool TestServiceAvailableForRx(Guid systemId)
        {
            if (Admin || RoleAccessId == -1)
            {
                return true;
            }
            else if (RoleAccessId == -3)
                return false;
            else if (AvailableServices.Count == 0)
                return true;
            else
            {
                return AvailableServices.ContainsKey(systemId);
            }
        }

        public bool TestServiceAvailableForTx(Guid systemId)
        {
            if (Admin || RoleAccessId == -1)
            {
                return true;
            }
            else if (RoleAccessId == -3)
                return false;
            else if (AvailableServices.Count == 0)
                return true;
            else
            {
                // Example: with {S: false}, S is allowed for receive but not for transmit. While
                // the dictionary is non-empty, a service that is not listed is denied both.
                return AvailableServices.ContainsKey(systemId) && AvailableServices[systemId];
            }
        }

        /// <summary>
        /// Once the role checks pass, group 0 is always allowed, and so is any group when
        /// UserGroups is empty.
        /// </summary>
        public bool TestUserGroupAvailableForRx(int groupId)
        {
            if (Admin || RoleAccessId == -1)
            {
                return true;
            }
            else if (RoleAccessId == -3)
                return false;
            else if (groupId == 0 || UserGroups.Count == 0)
                return true;
            else
            {
                return UserGroups.ContainsKey(groupId);
            }
        }

        public bool TestUserGroupAvailableForTx(int groupId)
        {
            if (Admin || RoleAccessId == -1)
            {
                return true;
            }
            else if (RoleAccessId == -3)
                return false;
            else if (groupId == 0 || UserGroups.Count == 0)
                return true;
            else
            {
                // Transmit needs the group to be listed with the value true.
                return UserGroups.ContainsKey(groupId) && UserGroups[groupId];
            }
        }

        /// <summary>
        /// Follows the same rules as services, keyed by radio group ID.
        /// </summary>
        public bool TestRadioGroupAvailableForRx(int groupId)
        {
            if (Admin || RoleAccessId == -1)
            {
                return true;
            }
            else if (RoleAccessId == -3)
                return false;
            else if (RadioGroups.Count == 0)
                return true;
            else
            {
                return RadioGroups.ContainsKey(groupId);
            }
        }


        public bool TestRadioGroupAvailableForTx(int groupId)
        {
            if (Admin || RoleAccessId == -1)
            {
                return true;
            }
            else if (RoleAccessId == -3)
                return false;
            else if (RadioGroups.Count == 0)
                return true;
            else
            {
                return RadioGroups.ContainsKey(groupId) && RadioGroups[groupId];
            }
        }


        /// <summary>
        /// Passes when the device belongs to at least one listed radio group, whatever that group's
        /// transmit flag. An empty RadioGroups imposes no restriction, and user groups are not
        /// checked here.
        /// </summary>
        public bool TestDeviceAvailable(CylaVan.Objects.Devices.Device device)
        {
            if (Admin || RoleAccessId == -1)
                return true;
            if (RoleAccessId == -3)
                return false;
            if (RadioGroups.Count > 0)
            {
                var available = false;
                foreach (var item in RadioGroups.Keys)
                {
                    if (device.IsInRadioGroup(item))
                    {
                        available = true;
                        break;
                    }
                }
                if (!available)
                    return false;
            }
            //User groups have to be evaluated in route
            return true;
        }

        /// <summary>
        /// Parsed as (other is a UserInfo with the same DispatcherType and this type is not Role) ?
        /// compare Names : base comparison. Non-role users of the same type are therefore equal by
        /// Name alone.
        /// </summary>
        protected override bool EqualsByFields(IObjectBase<int> other)
        {
            return other is UserInfo otherUI && otherUI.DispatcherType == DispatcherType && DispatcherType != DispatcherType.Role ?
                (other as UserInfo).Name == Name :
                base.EqualsByFields(other);
        }

        public override int GetHashCode()
        {
            // Matches EqualsByFields: non-role users hash by Name only, and a null Name hashes to
            // 0.
            if (DispatcherType != DispatcherType.Role)
            {
                return this.Name?.GetHashCode() ?? 0;
            }
            return base.GetHashCode();
        }

        public override int CompareByName(IObjectBase<int> other)
        {
            // Orders users by Caption, which falls back to Name, so the displayed text decides the
            // order.
            return other is UserInfo otherUser ? Caption.CompareTo(otherUser.Caption) : base.CompareByName(other);
        }

        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// The field order must match Deserialize exactly, including the conditional sections. The
        /// call alert condition follows a presence flag, Tags are written only for TagManagement
        /// users, and the access collections only for Default users and Access roles.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                writer.Write((byte)DispatcherType);
                writer.Write((byte)RoleType);
                writer.Write(IsLocked);

                //Login
                writer.Write((byte)LoginType);
                writer.Write(LoginId);
                // Virtual so a subclass can change how the password is stored. deserializePassword
                // must read the same layout back.
                serializePassword(writer, Password);
                PasswordSerializer.Instance.Serialize(writer, ServicePassword);
                // Writes the raw caption rather than Caption, so the fallback to Name is not
                // persisted.
                writer.Write(m_caption);
                writer.Write(RoleDispatchId);
                writer.Write(InternalRoleDispatchId);
                writer.Write(RoleAdminId);
                writer.Write(InternalRoleAdminId);
                writer.Write(RoleAccessId);
                writer.Write(InternalRoleAccessId);
                MfaConfig.Serialize(writer);
                serializePermissions(writer);
                writer.SerializeIPAddress(WebIpAddress);
                writer.Write(RadioId);
                writer.Write(PhoneNumber);
                writer.Write(Email);
                writer.Write(PttPriority);
                // This flag tells Deserialize whether a condition block follows.
                writer.Write(!CallAlertCondition.IsEmpty);
                if (!CallAlertCondition.IsEmpty)
                    CallAlertCondition.Serialize(writer);
                if (this.DispatcherType == DispatcherType.TagManagement)
                    Tags.Serialize(writer);
                // Counts are written as 16-bit values and each Guid as its 16-byte array, matching
                // ReadInt16 and ReadBytes(16) in Deserialize.
                if (DispatcherType == DispatcherType.Default || (DispatcherType == DispatcherType.Role && RoleType == RoleTypes.Access))
                {
                    //Available services
                    writer.Write((short)AvailableServices.Count);
                    foreach (var item in AvailableServices)
                    {
                        writer.Write(item.Key.ToByteArray());
                        writer.Write(item.Value);
                    }
                    //Radio groups
                    writer.Write((short)RadioGroups.Count);
                    foreach (var item in RadioGroups)
                    {
                        writer.Write(item.Key);
                        writer.Write(item.Value);
                    }
                    writer.Write((short)UserGroups.Count);
                    foreach (var item in UserGroups)
                    {
                        writer.Write(item.Key);
                        writer.Write(item.Value);
                    }
                    // The flag keeps null Reports, which means all reports, apart from an empty
                    // list.
                    writer.Write(Reports is not null);
                    if (Reports is not null)
                        IOExtensions.Write(writer, Reports);
                    // Writes the stored field, not the masked UseLogicalGroups getter.
                    writer.Write(m_useLogicalGroups);
                }
            }
        }

        protected virtual void serializePassword(BinaryWriter writer, string password)
        {
            PasswordSerializer.Instance.Serialize(writer, password);
        }

        private void serializePermissions(BinaryWriter writer)
        {
            // Permissions for Default dispatchers are gathered with onlyUser set. Every other
            // DispatcherType passes false.
            var onlyUser = (DispatcherType == DispatcherType.Default);
            var isCommand = true;
            Permissions.Serialize(writer, Permissions.GetPermissions(onlyUser, isCommand, true));
        }

        /// <summary>
        /// Reads the fields in Serialize's order. The access collections, Reports and the logical
        /// group flag are reset before the conditional section, so types without that section end
        /// up with empty collections and null Reports.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                this.DispatcherType = (DispatcherType)reader.ReadByte();
                this.RoleType = (RoleTypes)reader.ReadByte();
                this.IsLocked = reader.ReadBoolean();

                this.LoginType = (AuthMethods)reader.ReadByte();
                this.LoginId = reader.ReadString();
                this.Password = deserializePassword(reader);
                ServicePassword = PasswordSerializer.Instance.Deserialize(reader);
                this.m_caption = reader.ReadString();
                RoleDispatchId = reader.ReadInt32();
                InternalRoleDispatchId = reader.ReadInt32();
                RoleAdminId = reader.ReadInt32();
                InternalRoleAdminId = reader.ReadInt32();
                RoleAccessId = reader.ReadInt32();
                InternalRoleAccessId = reader.ReadInt32();
                MfaConfig.Deserialize(reader);
                deserializePermissions(reader);
                WebIpAddress = reader.DeserializeIPAddress();
                RadioId = reader.ReadInt32();
                PhoneNumber = reader.ReadString();
                Email = reader.ReadString();
                PttPriority = reader.ReadByte();
                if (reader.ReadBoolean())
                {
                    CallAlertCondition.Deserialize(reader);
                }
                else
                {
                    CallAlertCondition.Clear();
                }
                // Non-TagManagement users get their tags cleared, so tags held before the read do
                // not remain.
                if (this.DispatcherType == DispatcherType.TagManagement)
                    Tags.Deserialize(reader);
                else
                    Tags.Clear();
                AvailableServices.Clear();
                RadioGroups.Clear();
                UserGroups.Clear();
                Reports = null;
                UseLogicalGroups = false;
                if (DispatcherType == DispatcherType.Default || (DispatcherType == DispatcherType.Role && RoleType == RoleTypes.Access))
                {
                    //Available services
                    short cnt = reader.ReadInt16();
                    for (int i = 0; i < cnt; i++)
                    {
                        // Dictionary.Add throws on a duplicate key, so the stream must contain
                        // each key only once.
                        AvailableServices.Add(new Guid(reader.ReadBytes(16)), reader.ReadBoolean());
                    }
                    cnt = reader.ReadInt16();
                    for (int i = 0; i < cnt; i++)
                    {
                        RadioGroups.Add(reader.ReadInt32(), reader.ReadBoolean());
                    }
                    cnt = reader.ReadInt16();
                    for (int i = 0; i < cnt; i++)
                    {
                        UserGroups.Add(reader.ReadInt32(), reader.ReadBoolean());
                    }
                    if (reader.ReadBoolean())
                        Reports = IOExtensions.ReadListOfShort(reader);
                    // Sets the field directly, overriding the reset done through UseLogicalGroups
                    // above.
                    m_useLogicalGroups = reader.ReadBoolean();
                }
            }
        }

        protected virtual string deserializePassword(BinaryReader reader)
        {
            return PasswordSerializer.Instance.Deserialize(reader);
        }

        /// <summary>
        /// Replaces the whole permission set with what was read.
        /// </summary>
        private void deserializePermissions(BinaryReader reader)
        {
            var permissions = Permissions.Deserialize(reader);
            Permissions.SetPermissions(permissions);
        }
    }
}
