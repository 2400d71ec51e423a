/*
 * Defines the catalogue of user permissions as shared prototype objects and converts them to and
 * from XML, a binary stream and two legacy formats. Each permission is a public static field, and
 * reflection over those fields builds lookup tables keyed by Guid. The static deserializers read
 * an id, look up its prototype, clone it, and let the derived type read any extra parameters.
 * Cloning is itself a binary round trip, so a derived type's parameter read and write methods must
 * agree on layout. Equality and hashing use only Id, so list and dictionary lookups treat two
 * objects with the same Id as the same action.
 */
using BelneLin.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace CylaVan.Objects.Users
{
    /// <summary>
    /// Abstract base for every permission; only the Id and any derived parameters are persisted,
    /// and Caption is not written by the base serializers.
    /// </summary>
    public abstract class UserActions : ISerializableXml, ISerializableObject
	{
		#region Static Instances

		/// <summary>
		/// Each static pairs a fixed Guid, which is the persisted identity, with a resource
		/// caption; changing a Guid breaks every stored scheme that refers to it.
		/// </summary>
		public static readonly SimpleUserAction AllowRemoteMonitor = new(new Guid("F4F2A96F-582D-46A4-AC7C-2B5738E495CE"), Properties.Resources.UserAction_AllowRemoteMonitor);
		public static readonly SimpleUserAction AllowRemoteDisable = new(new Guid("82B8DF6E-1934-4B23-8A39-36F8C884B7DD"), Properties.Resources.UserAction_AllowRemoteDisable);
		public static readonly SimpleUserAction AllowChangeChannel = new(new Guid("55CCC27C-9A66-4CEF-AA7B-1ACD7BBEBFD5"), Properties.Resources.UserAction_AllowChangeChannel);
		public static readonly SimpleUserAction AllowEditMapObjects = new(new Guid("5E51CC01-6195-48D8-B278-A2B695E45BF1"), Properties.Resources.UserAction_AllowEditMapObjects);
		public static readonly SimpleUserAction AllowEditDevices = new(new Guid("70A41177-0498-43F4-957D-C3BED5B2DE65"), Properties.Resources.UserAction_AllowEditDevices);
		public static readonly SimpleUserAction AllowResetGpsTrigger = new(new Guid("E9B55421-673F-4283-94D7-713D9FF069B1"), Properties.Resources.UserAction_AllowResetGpsTrigger);
		public static readonly SimpleUserAction AllowSetLocation = new(new Guid("CA387E16-13E8-4B83-8F93-3BA8FA99FABF"), Properties.Resources.UserAction_AllowSetLocation);
		/// <summary>
		/// Built with the Guid-only constructor, so this action gets no caption from here.
		/// </summary>
		public static readonly SimpleUserAction Hidden = new(new Guid("AAC828BA-D106-4639-93E7-959D1F5DDF4B"));
		public static readonly SimpleUserAction AllowResetMasterStation = new(new Guid("D4575194-5640-4667-8A4D-CB458D161260"), Properties.Resources.UserAction_AllowResetMasterStation);
		public static readonly SimpleUserAction AllowActivateCrossPatch = new(new Guid("85E7DDCF-3132-4274-9FB6-39B23883F8AA"), Properties.Resources.UserAction_AllowActivateCrossPatch);
		public static readonly SimpleUserAction AllowVoiceInterface = new(new Guid("D7A20D27-EF79-4510-A30F-FAA05AF04599"), Properties.Resources.UserAction_AllowVoiceInterface);
		/// <summary>
		/// Like Hidden, this is created without a caption, and it is listed in NonRoleActions
		/// below.
		/// </summary>
		public static readonly SimpleUserAction AllowMultilogin = new(new Guid("1E077D79-A615-4A95-8A5C-936051FC2037"));
		public static readonly SimpleUserAction AllowIntercom = new(new Guid("2F836DD5-4CF9-41FF-B572-BA0B842EA223"), Properties.Resources.UserAction_AllowIntercom);
		public static readonly SimpleUserAction AllowSIP = new(new Guid("0DBA7E69-B2C9-4CFB-BDC8-0B069B55FE60"), Properties.Resources.UserAction_AllowSIP);
		public static readonly SimpleUserAction AllowCustomizeInterface = new(new Guid("2F70A3BA-3058-4892-93FB-E7D4CE4D8433"), Properties.Resources.UserAction_AllowCustomizeInterface);
		public static readonly SimpleUserAction AllowPlaybackRecords = new(new Guid("9A70937C-77CB-4B2D-B997-EF00F52D0CA3"), Properties.Resources.UserAction_AllowPlaybackRecords);
		public static readonly SimpleUserAction AllowRequestLocation = new(new Guid("47D8F26C-FD33-4086-8EC9-35812A870E15"), Properties.Resources.UserAction_AllowRequestLocation);
		public static readonly SimpleUserAction AllowMapManagement = new(new Guid("7F0ADD69-DB4D-4B82-A3C0-AE71F5807353"), Properties.Resources.UserAction_AllowMapManagement);
		public static readonly SimpleUserAction AllowConfigureAudio = new(new Guid("2D56B5DA-3F6D-4A19-B84B-491E5C2A6B21"), Properties.Resources.UserAction_AllowConfigureAudio);
		public static readonly SimpleUserAction FilterLogicGroups = new(new Guid("04A0B023-8289-473E-9DD7-9F90CFF73DB5"));
		public static readonly SimpleUserAction AllowEditGeofencing = new(new Guid("5A0B5CCB-9437-4635-967F-EC43E84FA210"), Properties.Resources.UserAction_AllowEditGeofencing);
		public static readonly SimpleUserAction AllowSaveAudio = new(new Guid("7F459A7D-3A14-4DB7-A922-BAE1D7403FB7"), Properties.Resources.UserAction_AllowSaveAudio);
		public static readonly SimpleUserAction AllowSendTone = new(new Guid("3EF9D419-276C-4CD6-949F-262D9D4FD237"), Properties.Resources.UserAction_AllowSendTone);
		public static readonly SimpleUserAction AllowToViewAllCalls = new(new Guid("3EA7C8D6-FF5F-4E4F-8AFA-B529822F46B8"), Properties.Resources.UserAction_AllowToViewAllCalls);
		public static readonly SimpleUserAction HiddenByGroups = new(new Guid("6B822AFC-81EC-4AE6-ACC8-C14236606174"));
		public static readonly SimpleUserAction AutoDisconnect = new(new Guid("B09C4875-986D-488B-BF84-FE6063F240E3"));
		public static readonly SimpleUserAction DisplayInFullScreenMode = new(new Guid("2A416EAF-34F6-4DDD-A14B-B9019754CF1E"), Properties.Resources.UserAction_DisplayInFullScreenMode);
		/// <summary>
		/// Fields marked InvertValue are gathered by reflection into InvertedActions; the attribute
		/// on the field is what counts, not the name.
		/// </summary>
		[InvertValue]
		public static readonly SimpleUserAction DisableCloseApplication = new(new Guid("A5C09808-7CA0-4DA8-B8E5-E7639EF513E7"), Properties.Resources.UserAction_DisableCloseApplication);

		public static readonly SimpleUserAction MandatoryFillNoteOnCallAlertReject = new(new Guid("DF064859-AA52-4742-8883-0C9B46334A4E"), Properties.Resources.UserAction_MandatoryFillNoteOnCallAlertReject);

		public static readonly SimpleUserAction AllowSendMessages = new(new Guid("0AB48627-0D21-4B9F-9944-8E7AD817C475"), Properties.Resources.UserAction_AllowSendMessages);

		public static readonly SimpleUserAction ShowSpeed = new(new Guid("317096FE-D846-43BB-93A4-B69685F4EC3A"), Properties.Resources.UserAction_ShowSpeed);

		public static readonly SimpleUserAction AllowAddMissedAllocationData = new(new Guid("4934FFC3-4550-4C9F-8E77-5C25E863CA6D"), Properties.Resources.UserAction_AllowAddMissedAllocationData);

		public static readonly SimpleUserAction AllowEditUserActivity = new(new Guid("A43C6B3F-4339-4B76-B190-4B57DF078F62"), Properties.Resources.UserAction_AllowEditUserActivity);

		public static readonly SimpleUserAction AllowEditLogicalGroups = new(new Guid("C9B96EEE-0F05-43A3-B7C7-185AB12BE8DD"), Properties.Resources.UserAction_AllowEditLogicalGroups);

		public static readonly SimpleUserAction AllowEditRequestToTalk = new(new Guid("28CA9A7F-0983-4AC8-B629-04DB69ADCACB"), Properties.Resources.UserAction_AllowEditRequestToTalk);

		public static readonly SimpleUserAction AllowChangeChannelEncription = new(new Guid("89F57378-697A-4EE9-AF33-B3F70989DB4B"), Properties.Resources.UserAction_AllowChangeChannelEncription);
		
		[InvertValue]
		public static readonly SimpleUserAction DisablePrivateCalls = new(new Guid("407EEBCA-7975-4501-BEC8-13A1C92C92C8"), Properties.Resources.UserAction_DisablePrivateCalls);

		[InvertValue]
		public static readonly SimpleUserAction DisableChangePassword = new(new Guid("0FF4D3DE-65A2-4520-8161-B01B0E6B20C4"), Properties.Resources.UserAction_DisableChangePassword);

		[InvertValue]
		public static readonly SimpleUserAction DisableSendMessagesDispatcher = new(new Guid("9DFF1C70-6FA9-4E72-AFF3-06F03DE0A707"), Properties.Resources.UserAction_DisableSendMessagesDispatcher);

		/// <summary>
		/// Uses its own parameterless constructor, so its Id comes from CallPreemptionUserAction
		/// rather than from this file.
		/// </summary>
		public static readonly CallPreemptionUserAction AllowCallPreemption = new();

		[InvertValue]
		public static readonly SimpleUserAction DisableCrossPatch = new(new Guid("F5713A5D-15CB-4542-8029-38209816E70B"), Properties.Resources.UserAction_DisableCrossPatch);

		[InvertValue]
		public static readonly SimpleUserAction DisableCustomCrossPatch = new(new Guid("4AAA0C3B-0432-4A0F-9199-D303C6259318"), Properties.Resources.UserAction_DisableCustomCrossPatch);

		/// <summary>
		/// Its Id comes from EnableReceiveAlarmAction's own constructor, and OldDeserialize2 finds
		/// this action by that Id.
		/// </summary>
		public static readonly EnableReceiveAlarmAction EnableReceiveAlarm = new();


		[InvertValue]
		public static readonly SimpleUserAction DisallowShowRoute = new(new Guid("AD3B1424-0C79-4B09-804E-729F1485055F"), Properties.Resources.UserAction_DisallowShowRoute);
		
		[InvertValue]
		public static readonly SimpleUserAction DisallowSetRadioChannel = new(new Guid("1904E12A-6718-4755-90E6-2C04D0BB897C"), Properties.Resources.UserAction_DisallowSetRadioChannel);
		
		[InvertValue]
		public static readonly SimpleUserAction DisallowSendAudio = new(new Guid("B52879E2-A646-4D13-92D0-5C859073B9A2"), Properties.Resources.UserAction_DisallowSendAudio);

		public static readonly SimpleUserAction AllowRadioAllocationNoPassword = new(new Guid("A22F3041-B1E2-4C47-B292-2409860688EC"), Properties.Resources.UserAction_AllowRadioAllocationNoPassword);

		public static readonly SimpleUserAction AllowDeleteCustomObjects = new(new Guid("B4CAEAC2-1545-409C-AB23-31EAB8760368"), Properties.Resources.UserAction_AllowDeleteCustomObjects);
		public static readonly SimpleUserAction AllowAddEditCustomObjects = new(new Guid("D35EC98E-746C-4EDF-BF9B-2AD083AD20DE"), Properties.Resources.UserAction_AllowAddEditCustomObjects);

		public static readonly SimpleUserAction AllowExportReports = new(new Guid("655084EF-36EE-4871-98CE-55CEDE348A96"), Properties.Resources.UserAction_AllowExportReports);

		[InvertValue]
		public static readonly SimpleUserAction HideToolsMenu = new(new Guid("DFF743A4-5432-4228-8CFE-200892DC0DAB"), Properties.Resources.UserAction_HideToolsMenu);

		/// <summary>
		/// Captionless, and not in Default, so a new user scheme does not get it from that list.
		/// </summary>
		public static readonly SimpleUserAction Administrator = new(new Guid("CA38AD47-89AC-471F-A1DC-70EE593144FD"));

		public static readonly SimpleUserAction ShowGpsOnlyAlarmed = new(new Guid("9A7C506F-932C-44AD-8188-6F17C79F594B"), Properties.Resources.UserAction_ShowGpsOnlyAlarmed);

		[InvertValue]
		public static readonly SimpleUserAction DisableVideoCalls = new(new Guid("0EB4BC47-E0F2-42D2-8361-993749E0A2FB"), Properties.Resources.UserAction_DisableVideoCalls);

		[InvertValue]
		public static readonly SimpleUserAction DisableMuteChannel = new(new Guid("8FB28CF0-E2EF-45E1-B968-5073D17C4B30"), Properties.Resources.UserAction_DisableMuteChannel);
		#endregion

		/// <summary>
		/// List of actions put to user scheme by default.
		/// </summary>
		public static IReadOnlyList<UserActions> Default { get; } = new List<UserActions>() {
			AllowRemoteMonitor,
			AllowChangeChannel,
			AllowEditMapObjects,
			AllowResetGpsTrigger,
			AllowActivateCrossPatch,
			AllowVoiceInterface,
			AllowIntercom,
			AllowSIP,
			AllowCustomizeInterface,
			AllowPlaybackRecords,
			AllowRequestLocation,
			AllowMapManagement,
			AllowConfigureAudio,
			AllowSendTone,
			AllowEditGeofencing,
			AllowSaveAudio,
			AllowSendMessages,
			ShowSpeed,
			AllowExportReports,
			EnableReceiveAlarm,
			AllowAddEditCustomObjects
		}.AsReadOnly();

		/// <summary>
		/// Lazily built cache behind AllUserActions; it stays null until the first read.
		/// </summary>
		static ReadOnlyDictionary<Guid, UserActions> m_dict;
		/// <summary>
		/// Dictionary of all available user actions.
		/// </summary>
		protected static ReadOnlyDictionary<Guid, UserActions> AllUserActions
		{
			get
			{
				// Built once; later reads return the same read-only dictionary, so static fields
				// added to the class are picked up only if they exist before the first call.
				if (m_dict == null)
				{
					var dictionary = new Dictionary<Guid, UserActions>();
					var staticType = typeof(UserActions);
					var userAction = new SimpleUserAction(Guid.Empty);
					// Only public static fields are seen; Default and NonRoleActions are
					// properties and m_dict is private, so none of them enters the table.
					foreach (var fieldInfo in staticType.GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						var value = fieldInfo.GetValue(userAction) as UserActions;
						// Fields whose value is not a UserActions are skipped, and a repeated Id
						// keeps the last field found.
						if (value != null)
							dictionary[value.Id] = value;
					}
					// Wrapping in ReadOnlyDictionary stops callers from adding or replacing
					// prototypes through this property.
					m_dict = new ReadOnlyDictionary<Guid, UserActions>(dictionary);
				}
				return m_dict;
			}
		}

		/// <summary>
		/// Lazy cache for InvertedActions, built the same way as m_dict but filtered by attribute.
		/// </summary>
		static ReadOnlyDictionary<Guid, UserActions> m_invertedActions;
		/// <summary>
		/// List of user actions with inverted logic
		/// </summary>
		public static ReadOnlyDictionary<Guid, UserActions> InvertedActions
		{
			get
			{
				if (m_invertedActions == null)
				{
					var dictionary = new Dictionary<Guid, UserActions>();
					var staticType = typeof(UserActions);
					var userAction = new SimpleUserAction(Guid.Empty);
					foreach (var fieldInfo in staticType.GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						var value = fieldInfo.GetValue(userAction) as UserActions;
						// The attribute is read from the FieldInfo, so a derived action type
						// cannot turn on inversion by itself.
						if (value != null && Attribute.GetCustomAttribute(fieldInfo, typeof(InvertValueAttribute)) != null)
							dictionary[value.Id] = value;
					}
					m_invertedActions = new ReadOnlyDictionary<Guid, UserActions>(dictionary);
				}
				return m_invertedActions;
			}
		}

		/// <summary>
		/// List of actions that will not be put to user role by default.
		/// </summary>
		public static IReadOnlyList<UserActions> NonRoleActions { get; } = new List<UserActions>()
		{
			Hidden,
			HiddenByGroups,
			AllowMultilogin,
			AutoDisconnect
		}.AsReadOnly();
		/// <summary>
		/// Unique identifier of user action.
		/// </summary>
		public abstract Guid Id { get; protected set; }

		/// <summary>
		/// Display text only; it is not part of equality or of the base serialized layout.
		/// </summary>
		public string Caption { get; protected set; }

		/// <summary>
		/// Compares only Id: a clone with other parameter values still equals its prototype, which
		/// lets Find, Remove and dictionary lookups work on Id alone.
		/// </summary>
		public override bool Equals(object obj)
		{
			var another = obj as UserActions;
			if (another == null)
				return false;
			return Id == another.Id;
		}

		/// <summary>
		/// Hashes Id alone so the hash agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		/// <summary>
		/// Writes the id attribute first and then lets the derived type append its own attributes
		/// or children to the same element.
		/// </summary>
		public virtual void Serialize(XmlElement node)
		{
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "id", Id.ToString());
			serializeXmlParameters(node);
		}

		public virtual void Deserialize(XmlElement node)
		{
			// A missing id is read as Guid.Empty because that is the fallback passed here; derived
			// parameters are still read after it.
			Id = XmlHelper.TryGetAttributeGuid(node, "id", Guid.Empty);
			deserializeXmlParameters(node);
		}

		/// <summary>
		/// Binary layout is the 16-byte Guid followed by whatever serializeParameters writes;
		/// StaticDeserialize and Clone both depend on this order.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(Id.ToByteArray());
			serializeParameters(writer);
		}

		public void Deserialize(BinaryReader reader)
		{
			// The 16 bytes must match Guid.ToByteArray order; a truncated stream gives fewer bytes
			// and the Guid constructor throws.
			Id = new Guid(reader.ReadBytes(16));
			deserializeParameters(reader);
		}

		/// <summary>
		/// Serialize additional user action parameters (need override in inheritors)
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void serializeParameters(BinaryWriter writer)
		{
		}

		/// <summary>
		/// Deserialize additional user action parameters (need override in inheritors)
		/// </summary>
		/// <param name="reader"></param>
		protected virtual void deserializeParameters(BinaryReader reader)
		{
		}

		/// <summary>
		/// Serialize additional user action parameters (need override in inheritors)
		/// </summary>
		/// <param name="node"></param>
		protected virtual void serializeXmlParameters(XmlElement node)
		{
		}

		/// <summary>
		/// Deserialize additional user action parameters (need override in inheritors)
		/// </summary>
		/// <param name="node"></param>
		protected virtual void deserializeXmlParameters(XmlElement node)
		{
		}

		/// <summary>
		/// Deserialize user action from binary stream.
		/// </summary>
		/// <param name="reader">Accessor for binary reader.</param>
		/// <returns>Instance of defferent derived classes according to serialized data.</returns>
		/// <exception cref="Exception">My be throwen if id of user action described in binary data was unknown.</exception>
		public static UserActions StaticDeserialize(BinaryReader reader)
		{
			// Reads the id itself instead of calling Deserialize, because the concrete type is not
			// known until the id has been looked up.
			var id = new Guid(reader.ReadBytes(16));
			UserActions value;
			// An unknown id throws here, whereas the XML overload keeps unknown ids; binary data
			// with an id missing from the catalogue cannot be loaded.
			if (!AllUserActions.TryGetValue(id, out value))
				throw new Exception("UserAction cannot be deserialized");
			// Cloning keeps the shared static prototype unchanged when the derived parameters are
			// read into the result.
			value = value.Clone();
			value.deserializeParameters(reader);

			return value;
		}

		/// <summary>
		/// Deserialize user action from xml element.
		/// </summary>
		/// <param name="node">Xml walker node.</param>
		/// <returns>Instance of defferent derived classes according to serialized data.</returns>
		public static UserActions StaticDeserialize(XmlElement node)
		{
			// A missing id attribute becomes Guid.Empty, which is not in the catalogue and so
			// falls into the unknown-id branch below.
			var id = XmlHelper.TryGetAttributeGuid(node, "id", Guid.Empty);
			UserActions value;
			// Unknown ids are kept as bare SimpleUserActions with no parameters read, so ids
			// outside the catalogue survive a load and save; OldDeserialize2 relies on this for
			// legacy alarm ids.
			if (!AllUserActions.TryGetValue(id, out value))
				value = new SimpleUserAction(id);
			else
			{
				// Clone first so the derived XML parameters land on a private copy, never on the
				// static instance.
				value = value.Clone();
				value.deserializeXmlParameters(node);
			}

			return value;
		}

		/// <summary>
		/// Convert user actions from old flags format.
		/// </summary>
		/// <param name="oldActions">Old user action flags.</param>
		public static List<UserActions> OldDeserialize(OldUserActions oldActions)
		{
			// Result holds the shared static instances themselves, not clones, in the order the
			// checks appear below.
			var result = new List<UserActions>();
			if(oldActions.HasFlag(OldUserActions.AllowRemoteMonitor))
				result.Add(AllowRemoteMonitor);
			if(oldActions.HasFlag(OldUserActions.AllowRemoteDisable))
				result.Add(AllowRemoteDisable);
			if(oldActions.HasFlag(OldUserActions.AllowChangeChannel))
				result.Add(AllowChangeChannel);
			if(oldActions.HasFlag(OldUserActions.AllowEditMapObjects))
				result.Add(AllowEditMapObjects);
			if(oldActions.HasFlag(OldUserActions.AllowEditDevices))
				result.Add(AllowEditDevices);
			if(oldActions.HasFlag(OldUserActions.AllowResetGpsTrigger))
				result.Add(AllowResetGpsTrigger);
			if(oldActions.HasFlag(OldUserActions.AllowSetLocation))
				result.Add(AllowSetLocation);
			if(oldActions.HasFlag(OldUserActions.Hidden))
				result.Add(Hidden);
			if(oldActions.HasFlag(OldUserActions.AllowResetMasterStation))
				result.Add(AllowResetMasterStation);
			if(oldActions.HasFlag(OldUserActions.AllowActivateCrossPatch))
				result.Add(AllowActivateCrossPatch);
			// The legacy AllowRadioInterface flag maps to AllowVoiceInterface, the only flag here
			// whose static has a different name.
			if(oldActions.HasFlag(OldUserActions.AllowRadioInterface))
				result.Add(AllowVoiceInterface);
			if(oldActions.HasFlag(OldUserActions.AllowMultilogin))
				result.Add(AllowMultilogin);
			if(oldActions.HasFlag(OldUserActions.AllowIntercom))
				result.Add(AllowIntercom);
			if(oldActions.HasFlag(OldUserActions.AllowSIP))
				result.Add(AllowSIP);
			if(oldActions.HasFlag(OldUserActions.AllowCustomizeInterface))
				result.Add(AllowCustomizeInterface);
			if(oldActions.HasFlag(OldUserActions.AllowPlaybackRecords))
				result.Add(AllowPlaybackRecords);
			if(oldActions.HasFlag(OldUserActions.AllowRequestLocation))
				result.Add(AllowRequestLocation);
			if(oldActions.HasFlag(OldUserActions.AllowMapManagement))
				result.Add(AllowMapManagement);
			if(oldActions.HasFlag(OldUserActions.AllowConfigureAudio))
				result.Add(AllowConfigureAudio);
			if(oldActions.HasFlag(OldUserActions.FilterLogicGroups))
				result.Add(FilterLogicGroups);
			if(oldActions.HasFlag(OldUserActions.AllowEditGeofencing))
				result.Add(AllowEditGeofencing);
			if(oldActions.HasFlag(OldUserActions.AllowSaveAudio))
				result.Add(AllowSaveAudio);
			if(oldActions.HasFlag(OldUserActions.AllowSendTone))
				result.Add(AllowSendTone);
			if(oldActions.HasFlag(OldUserActions.AllowToViewAllCalls))
				result.Add(AllowToViewAllCalls);
			if(oldActions.HasFlag(OldUserActions.HiddenByGroups))
				result.Add(HiddenByGroups);

			if(oldActions.HasFlag(OldUserActions.DisplayInFullScreenMode))
				result.Add(DisplayInFullScreenMode);
			if(oldActions.HasFlag(OldUserActions.DisableCloseApplication))
				result.Add(DisableCloseApplication);

			if(oldActions.HasFlag(OldUserActions.MandatoryFillNoteOnCallAlertReject))
				result.Add(MandatoryFillNoteOnCallAlertReject);
			if(oldActions.HasFlag(OldUserActions.AllowSendMessages))
				result.Add(AllowSendMessages);
			if(oldActions.HasFlag(OldUserActions.ShowSpeed))
				result.Add(ShowSpeed);
			if(oldActions.HasFlag(OldUserActions.AllowAddMissedAllocationData))
				result.Add(AllowAddMissedAllocationData);
			if(oldActions.HasFlag(OldUserActions.AllowEditUserActivity))
				result.Add(AllowEditUserActivity);
			if(oldActions.HasFlag(OldUserActions.AllowEditLogicalGroups))
				result.Add(AllowEditLogicalGroups);
			if(oldActions.HasFlag(OldUserActions.AllowEditRequestToTalk))
				result.Add(AllowEditRequestToTalk);
			if(oldActions.HasFlag(OldUserActions.AllowChangeChannelEncription))
				result.Add(AllowChangeChannelEncription);

			if(oldActions.HasFlag(OldUserActions.DisablePrivateCalls))
				result.Add(DisablePrivateCalls);
			if(oldActions.HasFlag(OldUserActions.DisableChangePassword))
				result.Add(DisableChangePassword);
			if(oldActions.HasFlag(OldUserActions.DisableSendMessagesDispatcher))
				result.Add(DisableSendMessagesDispatcher);

			if(oldActions.HasFlag(OldUserActions.AllowCallPreemption))
				result.Add(AllowCallPreemption);
			if(oldActions.HasFlag(OldUserActions.DisableCrossPatch))
				result.Add(DisableCrossPatch);
			if(oldActions.HasFlag(OldUserActions.DisableCustomCrossPatch))
				result.Add(DisableCustomCrossPatch);

			// This and the next legacy alarm flags have no static field, so they become
			// captionless SimpleUserActions with fixed ids; OldDeserialize2 later folds three of
			// these ids into EnableReceiveAlarmAction.
			if(oldActions.HasFlag(OldUserActions.AllowDeactivateAlarm))
				result.Add(new SimpleUserAction(Guid.Parse("E822C453-AEA8-4D8E-B967-EEF8AF8A39B3")));
			if(oldActions.HasFlag(OldUserActions.MandatoryFillNoteOnCancelAlarm))
				result.Add(new SimpleUserAction(Guid.Parse("4C132AFF-8B2B-4333-B9F7-361CD0747A6B")));
			if(oldActions.HasFlag(OldUserActions.DisableEmergencyAlert))
				result.Add(new SimpleUserAction(Guid.Parse("5B2F32DD-7BEF-45D6-BDCD-B5F95048CDEC")));

			if(oldActions.HasFlag(OldUserActions.DisallowShowRoute))
				result.Add(DisallowShowRoute);
			if(oldActions.HasFlag(OldUserActions.DisallowSetRadioChannel))
				result.Add(DisallowSetRadioChannel);
			if(oldActions.HasFlag(OldUserActions.DisallowSendAudio))
				result.Add(DisallowSendAudio);
			if(oldActions.HasFlag(OldUserActions.AllowRadioAllocationNoPassword))
				result.Add(AllowRadioAllocationNoPassword);
			if(oldActions.HasFlag(OldUserActions.AllowDeleteCustomObjects))
				result.Add(AllowDeleteCustomObjects);
			if(oldActions.HasFlag(OldUserActions.AllowExportReports))
				result.Add(AllowExportReports);
			if(oldActions.HasFlag(OldUserActions.HideToolsMenu))
				result.Add(HideToolsMenu);
			if(oldActions.HasFlag(OldUserActions.Administrator))
				result.Add(Administrator);

			// Same fixed id that OldDeserialize2 treats as the only-own-alarm marker.
			if(oldActions.HasFlag(OldUserActions.AllowOnlyOwnAlarm))
				result.Add(new SimpleUserAction(Guid.Parse("E842AF64-CCC0-4052-8702-B81E085B909F")));

			// An input with no set flags gives an empty list, not null.
			return result;
		}

		/// <summary>
		/// Loads a list of actions saved as XML and moves the older alarm actions into one
		/// EnableReceiveAlarmAction, reporting through changeFound whether the list was altered.
		/// </summary>
		public static List<UserActions> OldDeserialize2(string xml, out bool changeFound)
		{
			changeFound = false;
			var doc = new XmlDocument();
			// Malformed XML throws from LoadXml before any action is read.
			doc.LoadXml(xml);
			var result = new List<UserActions>();
			// Only direct children of the root element named UserAction are read; each goes
			// through StaticDeserialize, so unknown ids come back as bare SimpleUserActions.
			foreach(XmlElement n in doc.DocumentElement.SelectNodes("UserAction"))
			{
				var action = UserActions.StaticDeserialize(n);
				result.Add(action);
			}
			// The three legacy alarm ids that OldDeserialize emits; they are matched here by value
			// because no static field holds them.
			var allowDeactivateId = new Guid("E822C453-AEA8-4D8E-B967-EEF8AF8A39B3");
			var mandatoryCommentId = new Guid("4C132AFF-8B2B-4333-B9F7-361CD0747A6B");
			var onlyOwnAlarmId = new Guid("E842AF64-CCC0-4052-8702-B81E085B909F");
			var newAlarms = new EnableReceiveAlarmAction();
			// A fresh instance is built first so its constructor-assigned Id can be used to look
			// for an existing entry.
			var enableReceiveAlarm = result.Find(a => a.Id == newAlarms.Id);
			if (enableReceiveAlarm == null)
			{
				// Example: with AllowSIP and the deactivate id saved and no alarm entry, the
				// result becomes AllowSIP plus a new alarm action with AllowDeactivateAlarmAction
				// set, and changeFound is true.
				result.Add(newAlarms);
				if (result.Find(a => a.Id == allowDeactivateId) != null)
					newAlarms.AllowDeactivateAlarmAction = true;
				if (result.Find(a => a.Id == mandatoryCommentId) != null)
					newAlarms.MandatoryFillNoteOnCancelAlarmAction = true;
				// The only-own-alarm id narrows ReceiveAlarm to OnlyOwn; otherwise the type's
				// default value from its constructor is kept.
				if (result.Find(a => a.Id == onlyOwnAlarmId) != null)
					newAlarms.ReceiveAlarm = EnableReceiveAlarmAction.ReceiveAlarmTypes.OnlyOwn;
				changeFound = true;
			}
			else
				result.Remove(enableReceiveAlarm);

			// The legacy entries are dropped in every case, and removing any of them also reports
			// a change, so re-saving the result makes the next load report no change for these
			// ids.
			if (result.RemoveAll(a => a.Id == allowDeactivateId || a.Id == mandatoryCommentId || a.Id == onlyOwnAlarmId) > 0)
				changeFound = true;

			return result;
		}

		/// <summary>
		/// Deep copy by binary round trip through Serialize and Deserialize, so every derived
		/// parameter that serializeParameters writes is copied.
		/// </summary>
		public UserActions Clone()
		{
			// Needs a public parameterless constructor on the runtime type; without one Activator
			// throws MissingMethodException.
			var result = (UserActions)Activator.CreateInstance(GetType());
			using (var ms = new BinaryWriter(new MemoryStream()))
			{
				// Writes the Id and the derived parameters into the memory stream in the same
				// layout that Deserialize reads.
				Serialize(ms);
				// Rewind so the reader starts at the 16 Guid bytes; without it the read would
				// start at the end of the stream and fail.
				ms.BaseStream.Position = 0;
				using (var bs = new BinaryReader(ms.BaseStream))
				{
					// Deserialize sets Id and derived parameters on the new object; Caption is
					// left as the constructor set it, since the base layout does not carry it.
					result.Deserialize(bs);
				}
			}
			return result;
		}
	}
}
