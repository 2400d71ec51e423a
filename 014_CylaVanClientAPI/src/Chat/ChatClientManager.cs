/*
 * Routes a client's chat traffic in two directions: requests out, with their replies wrapped in
 * ApiResponse objects, and pushed server messages in, raised as typed events. Incoming payloads
 * arrive through CallBackHandlers, keyed by command. ChatEvent payloads go to ChangeSetHandler,
 * which dispatches each change in a fixed type order between OnStart and OnEnd. Other commands
 * raise a per-command callback event. The IChatAPI members either call the client directly or
 * subscribe to a callback event before sending, then wait for the reply whose Session matches. The
 * muted-session set is shared between Mute and ChangeSetHandler.
 */
#nullable enable
using GALVETIX.Common.Base;
using CylaVan.Objects.Chat;
using CylaVan.Objects.Chat.DTOs;
using CylaVan.Objects.Chat.Enums;
using CylaVan.Objects.Chat.Requests;
using CylaVan.Objects.Chat.Responses;
using CylaVan.Objects.Commands;
using BelneLin.Extensions;
using BelneLin.Helpers;
using BelneLin.Helpers.BinarySerializerHelper;
using BelneLin.Network;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CylaVan.ClientAPI.Chat
{
	/// <summary>
	/// Both interfaces are implemented by this one object, so the callback events raised from
	/// incoming packets are the same events the request helpers subscribe to while they wait for
	/// deferred replies.
	/// </summary>
	public sealed class ChatClientManager : IChatAPI, IChatBus
	{
		/// <summary>
		/// Network client that every request helper sends through.
		/// </summary>
		private readonly Client client;
		/// <summary>
		/// Maps each chat event type to its dispatch rank and its handler. ChangeSetHandler indexes
		/// it directly, so a change whose type is not listed here throws KeyNotFoundException, both
		/// during sorting and during dispatch.
		/// </summary>
		private readonly IReadOnlyDictionary<ChatEventType, (byte order, Action<ChatEventDTO> handler)> handlerWithOrderByEventType;

		/// <summary>
		/// Incoming-packet table keyed by command. Each entry deserializes its payload from the
		/// reader and raises the matching event with a null sender.
		/// </summary>
		public Dictionary<CommandEnum, Action<System.IO.BinaryReader, BelneLin.Common.IObjectFactory>> CallBackHandlers { get; }

		/// <summary>
		/// Holds sessions whose next server-pushed change set must be dropped. Only key presence is
		/// tested; the stored bool plays no part.
		/// </summary>
		private ConcurrentDictionary<Guid, bool> mutedEvent = new ConcurrentDictionary<Guid, bool>();

		public ChatClientManager(Client client)
		{
			this.client = client;

			CallBackHandlers = new Dictionary<CommandEnum, Action<System.IO.BinaryReader, BelneLin.Common.IObjectFactory>>
			{
				{ CommandEnum.ChatEvent					, (reader, factory) => { ChangeSetHandler(BinarySerializerHelper.Deserialize<ChatEventChangeSetDTO>(reader), true);									} },
				{ CommandEnum.ChatGetToken				, (reader, factory) => { GetTokenCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetTokenResponse>(reader));							} },
				{ CommandEnum.ChatGetChats				, (reader, factory) => { GetChatsCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetChatsResponse>(reader));							} },
				{ CommandEnum.ChatGetUsers				, (reader, factory) => { GetUsersCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetUsersResponse>(reader));							} },
				{ CommandEnum.ChatGetLinks				, (reader, factory) => { GetLinksCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetLinksResponse>(reader));							} },
				{ CommandEnum.ChatGetMessages			, (reader, factory) => { GetMessagesCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetMessagesResponse>(reader));						} },
				{ CommandEnum.ChatGetMessagesByIDs		, (reader, factory) => { GetMessagesByIDsCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetMessagesByIDsResponse>(reader));				} },
				{ CommandEnum.ChatGetStatus				, (reader, factory) => { GetStatusCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatGetStatusResponse>(reader));							} },
				{ CommandEnum.ChatSendMessage			, (reader, factory) => { SendMessageCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatSendMessageResponse>(reader));							} },
				{ CommandEnum.ChatSendMessageStatus		, (reader, factory) => { SendMessageStatusCallback?.Invoke(null, BinarySerializerHelper.Deserialize<ChatSendMessageStatusResponse>(reader));				} },
			};

			// The ranks make dependencies arrive first: users before links, chats, attachments,
			// messages and then statuses.
			handlerWithOrderByEventType = new System.Collections.ObjectModel.ReadOnlyDictionary<ChatEventType, (byte order, Action<ChatEventDTO> handler)>(new Dictionary<ChatEventType, (byte order, Action<ChatEventDTO> handler)>()
			{
				{ ChatEventType.USER		, (1, eventDto => ChatUsersChanged?.Invoke(null, ChatEventDTO<ChatUserDTO>.Get(eventDto)))				},
				{ ChatEventType.LINK		, (2, eventDto => ChatLinksChanged?.Invoke(null, ChatEventDTO<ChatUserLinkDTO>.Get(eventDto)))			},
				{ ChatEventType.CHAT		, (3, eventDto => ChatsChanged?.Invoke(null, ChatEventDTO<ChatDTO>.Get(eventDto)))				},
				{ ChatEventType.ATTACHMENT	, (4, eventDto => ChatMessageAttachmentChanged?.Invoke(null, ChatEventDTO<ChatMessageAttachmentDTO>.Get(eventDto)))},
				{ ChatEventType.MESSAGE		, (5, eventDto => ChatMessagesChanged?.Invoke(null, ChatEventDTO<ChatMessageDTO>.Get(eventDto)))		},
				{ ChatEventType.STATUS		, (6, eventDto => ChatMessageStatusChanged?.Invoke(null, ChatEventDTO<ChatMessageStatusDTO>.Get(eventDto)))},
			});
		}

		/// <summary>
		/// Dispatches one change set, optionally suppressing it if its session is muted.
		/// Subscribers see OnStart, then every change in rank order, then OnEnd, all carrying the
		/// change set's session.
		/// </summary>
		private void ChangeSetHandler(ChatEventChangeSetDTO changeSet, bool checkMute)
		{
			if (checkMute && mutedEvent.ContainsKey(changeSet.Session))
			{
				// Muting is one-shot. After Mute(S), the first server change set with session S is
				// skipped and S is removed, so a second set with S is dispatched normally.
				mutedEvent.TryRemove(changeSet.Session, out _);

				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ChangeSetHandler) ({changeSet.Session}) - Skip Event Set");

				return;
			}

			OnStart?.Invoke(null, changeSet.Session);

			// Initiator and Recipient are dereferenced only when the system or broadcast flag is
			// false. With those flags set, the log text does not depend on those objects.
			string initiator = changeSet.IsSystemInitiator ? "Initiator - System" : $"Initiator - {changeSet.Initiator.UID} ({changeSet.Initiator.ContactInfo.ContactType}:{changeSet.Initiator.ContactInfo.ContactId})";
			string recipient = changeSet.IsBroadcast ? "Recipient - Broadcast" : $"Recipient - {changeSet.Recipient.UID} ({changeSet.Recipient.ContactInfo.ContactType}:{changeSet.Recipient.ContactInfo.ContactId})";

			GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ChangeSetHandler) ({changeSet.Session}) ({initiator} => {recipient}) - Changes count {changeSet.Changes.Count}");

			// OrderBy is a stable sort, so changes of the same type keep their arrival order. For
			// example, [MESSAGE a, USER, MESSAGE b] dispatches as USER, MESSAGE a, MESSAGE b.
			foreach (var s in changeSet.Changes.OrderBy(i => handlerWithOrderByEventType[i.Type].order))
			{
				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ChangeSetHandler) ({s.Session}) ({s.Type}) ({s.ChangeAction}) ({s.Changed.UID})");

				// Each handler rewraps the untyped DTO through ChatEventDTO<T>.Get before raising
				// the typed event.
				handlerWithOrderByEventType[s.Type].handler.Invoke(s);
			}

			OnEnd?.Invoke(null, changeSet.Session);
		}

		/// <summary>
		/// Builds a fresh request carrying the caller's session and delegates to
		/// ExecuteSyncCommand.
		/// </summary>
		private ApiResponse<V> ImprovedExecuteSyncCommand<R, V>(Guid session, TimeSpan waitTime)
			where R : ImprovedRequestBase, new()
			where V : ImprovedResponseBase, new()
		{
			R request = new R() { Session = session };

			return this.ExecuteSyncCommand<R, V>(request, waitTime);
		}

		/// <summary>
		/// Sends a request and returns the client's direct reply, without waiting for any callback
		/// event. Failures are returned rather than thrown.
		/// </summary>
		private ApiResponse<V> ExecuteSyncCommand<R, V>(R request, TimeSpan waitTime)
			where R : ImprovedRequestBase
			where V : ImprovedResponseBase, new()
		{
			if (request.Session == Guid.Empty)
			{
				// An empty session gets a new GUID, so every logged request and reply can be
				// correlated.
				request.Session = Guid.NewGuid();
			}

			GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ExecuteSyncCommand) ({request.Session}) ({Enum.GetName(typeof(CommandEnum), request.Command)})");

			DateTime now = DateTime.Now;

			V? response = default;

			try
			{
				// Any exception here, including a timeout from the client, becomes an ApiResponse
				// with Exception set and ServerData left at its default. Callers therefore check
				// Exception instead of catching.
				response = client.ExecuteSyncCommand<R, V>(request, waitTime);
			}
			catch (Exception ex)
			{
				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, ex.ToString());

				// ExecutionTime is wall-clock time from just before the send, so it includes the
				// failure path too.
				return new ApiResponse<V>() { Exception = ex, ExecutionTime = (DateTime.Now - now) };
			}

			ApiResponse<V> x = new ApiResponse<V>
			{
				ServerData = response,
				ExecutionTime = (DateTime.Now - now)
			};

			GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ExecuteSyncCommand) ({request.Session}) ({Enum.GetName(typeof(CommandEnum), request.Command)}) - {response:g}");

			return x;
		}

		/// <summary>
		/// The new request has an empty session, so ExecuteSyncCommandAsync assigns it a fresh
		/// GUID.
		/// </summary>
		private Task<ApiResponse<V>> ImprovedExecuteSyncCommandAsync<R, V>(TimeSpan waitTime, System.Threading.CancellationToken cancellationToken)
			where R : ImprovedRequestBase, new()
			where V : ImprovedResponseBase, new()
			=> ExecuteSyncCommandAsync<R, V>(new R(), waitTime, cancellationToken);

		/// <summary>
		/// Async counterpart of ExecuteSyncCommand. The token is checked only before sending,
		/// because the client call itself is not given the token.
		/// </summary>
		private async Task<ApiResponse<V>> ExecuteSyncCommandAsync<R, V>(R request, TimeSpan waitTime, System.Threading.CancellationToken cancellationToken)
			where R : ImprovedRequestBase
			where V : ImprovedResponseBase, new()
		{
			if (request.Session == Guid.Empty)
			{
				request.Session = Guid.NewGuid();
			}

			GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ExecuteSyncCommandAsync) ({request.Session}) ({Enum.GetName(typeof(CommandEnum), request.Command)}) - {request}");

			DateTime now = DateTime.Now;

			try
			{
				// Placed inside the try so that the cancellation exception reaches the rethrowing
				// catch below rather than being logged.
				cancellationToken.ThrowIfCancellationRequested();

				V response = await client.ExecuteSyncCommandAsync<R, V>(request, waitTime);

				ApiResponse<V> x = new ApiResponse<V>
				{
					ServerData = response,
					ExecutionTime = (DateTime.Now - now)
				};

				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ExecuteSyncCommandAsync) ({request.Session}) ({Enum.GetName(typeof(CommandEnum), request.Command)}) - Processed {x.ExecutionTime:g}");

				return x;
			}
			catch (OperationCanceledException)
			{
				// Cancellation propagates to the caller instead of being folded into an
				// ApiResponse like other failures.
				throw;
			}
			catch (Exception ex)
			{
				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, ex.ToString());

				return new ApiResponse<V>() { Exception = ex, ExecutionTime = (DateTime.Now - now) };
			}
		}

		/// <summary>
		/// Convenience overload that sends a default-constructed request, used by the parameterless
		/// IChatAPI calls.
		/// </summary>
		private ApiResponse<V> ExecuteSyncCommandWithCallback<R, V>(Action<EventHandler<V>> subscribeEventAction, Action<EventHandler<V>> unsubscribeEventAction, TimeSpan waitTime)
			where R : ImprovedRequestBase, new()
			where V : ImprovedResponseBase, new()
		{
			return this.ExecuteSyncCommandWithCallback<R, V>(new R(), subscribeEventAction, unsubscribeEventAction, waitTime);
		}

		/// <summary>
		/// Two-stage request. The server's direct reply may be final, or it may be
		/// RequestIsAccepted, in which case the real result arrives later as a callback event
		/// carrying the same session.
		/// </summary>
		private ApiResponse<V> ExecuteSyncCommandWithCallback<R, V>(R request, Action<EventHandler<V>> subscribeEventAction, Action<EventHandler<V>> unsubscribeEventAction, TimeSpan waitTime)
			where R : ImprovedRequestBase, new()
			where V : ImprovedResponseBase, new()
		{
			DateTime now = DateTime.Now;

			if (request.Session == default)
			{
				// The session must be set before subscribing, because the filter below matches
				// callbacks by this value.
				request.Session = GetSession();
			}

			V? response;

			try
			{
				// Subscribes before sending so a callback that arrives before the direct reply is
				// returned still passes the session filter. The token is disposed when the try
				// block exits, whether by return or by exception.
				using var x = EventSubscriptionToken<V>.Subscribe(subscribeEventAction, unsubscribeEventAction, i => i.Session == request.Session);

				response = client.ExecuteSyncCommand<R, V>(request, waitTime);
				
				// Any other result code is taken as the final answer and returned as it is.
				if (response.Result == ServerResultCodes.RequestIsAccepted)
				{
					// The wait for the deferred callback is bounded by TIMEOUT, giving up to five
					// minutes after acceptance.
					response = x.WaitResult(TIMEOUT);
				}
			}
			catch (Exception ex)
			{
				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, ex.ToString());

				return new ApiResponse<V>() { Exception = ex, ExecutionTime = (DateTime.Now - now) };
			}

			ApiResponse<V> y = new ApiResponse<V>
			{
				ServerData = response,
				ExecutionTime = (DateTime.Now - now),
			};

			GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ExecuteSyncCommandAsync) ({request.Session}) ({Enum.GetName(typeof(CommandEnum), request.Command)}) - Processed {y.ExecutionTime:g}");

			return y;
		}

		/// <summary>
		/// Async convenience overload that sends a default-constructed request.
		/// </summary>
		private Task<ApiResponse<V>> ExecuteSyncCommandWithCallbackAsync<R, V>(Action<EventHandler<V>> subscribeEventAction, Action<EventHandler<V>> unsubscribeEventAction, TimeSpan waitTime, System.Threading.CancellationToken cancellationToken)
			where R : ImprovedRequestBase, new()
			where V : ImprovedResponseBase, new()
		{
			return this.ExecuteSyncCommandWithCallbackAsync<R, V>(new R(), subscribeEventAction, unsubscribeEventAction, waitTime, cancellationToken);
		}

		/// <summary>
		/// Async counterpart of the two-stage request. Cancellation is checked before sending and
		/// again before the deferred wait, and it is also passed into the wait itself.
		/// </summary>
		private async Task<ApiResponse<V>> ExecuteSyncCommandWithCallbackAsync<R, V>(R request, Action<EventHandler<V>> subscribeEventAction, Action<EventHandler<V>> unsubscribeEventAction, TimeSpan waitTime, System.Threading.CancellationToken cancellationToken)
			where R : ImprovedRequestBase, new()
			where V : ImprovedResponseBase, new()
		{
			DateTime now = DateTime.Now;

			if (request.Session == default)
			{
				// As in the synchronous version, a session is required for the callback filter to
				// match.
				request.Session = GetSession();
			}

			try
			{
				// The subscription is made before the send for the same reason as in the
				// synchronous version. Disposal happens on every exit from the try, including
				// cancellation.
				using var x = EventSubscriptionToken<V>.Subscribe(subscribeEventAction, unsubscribeEventAction, i => i.Session == request.Session);

				cancellationToken.ThrowIfCancellationRequested();

				V response = await client.ExecuteSyncCommandAsync<R, V>(request, waitTime);

				if (response.Result == ServerResultCodes.RequestIsAccepted)
				{
					// A cancellation requested while the first reply was in flight is observed
					// here, before waiting on the callback.
					cancellationToken.ThrowIfCancellationRequested();

					// The cancellation token lets the caller abandon the deferred wait before
					// TIMEOUT expires.
					response = await x.WaitResultAsync(cancellationToken, TIMEOUT);
				}

				ApiResponse<V> y = new ApiResponse<V>
				{
					ServerData = response,
					ExecutionTime = (DateTime.Now - now),
				};

				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, $"(ChatClientManager) (ExecuteSyncCommandAsync) ({request.Session}) ({Enum.GetName(typeof(CommandEnum), request.Command)}) - Processed {y.ExecutionTime:g}");

				return y;
			}
			catch (OperationCanceledException)
			{
				// Cancellation is not converted into an ApiResponse; it reaches the awaiting
				// caller.
				throw;
			}
			catch (Exception ex)
			{
				GALVETIX.Common.Base.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Debug, ex.ToString());

				// Non-cancellation failures, including a failed wait on the callback, come back as
				// an ApiResponse with Exception set.
				return new ApiResponse<V>() { Exception = ex, ExecutionTime = (DateTime.Now - now) };
			}
		}

		/// <summary>
		/// Session IDs are random GUIDs, so concurrent requests of the same type do not receive
		/// each other's callbacks.
		/// </summary>
		private static Guid GetSession() => Guid.NewGuid();

		/// <summary>
		/// Five minutes. Every IChatAPI member passes this as the client wait time, and the
		/// callback helpers also use it for the deferred wait.
		/// </summary>
		private static readonly TimeSpan TIMEOUT = new TimeSpan(hours: 0, minutes: 5, seconds: 0);

#nullable disable
		#region - IChatBus -

		/// <summary>
		/// Raised once per dispatched change set, before any of its changes, with the change set's
		/// session. Muted sets raise nothing.
		/// </summary>
		public event EventHandler<Guid> OnStart;

		public event EventHandler<ChatEventDTO<ChatDTO>> ChatsChanged;

		public event EventHandler<ChatEventDTO<ChatUserDTO>> ChatUsersChanged;

		public event EventHandler<ChatEventDTO<ChatUserLinkDTO>> ChatLinksChanged;

		public event EventHandler<ChatEventDTO<ChatMessageDTO>> ChatMessagesChanged;

		public event EventHandler<ChatEventDTO<ChatMessageStatusDTO>> ChatMessageStatusChanged;

		public event EventHandler<ChatEventDTO<ChatMessageAttachmentDTO>> ChatMessageAttachmentChanged;

		/// <summary>
		/// Raised after every change in the set has been handled. It is not raised if a handler
		/// throws.
		/// </summary>
		public event EventHandler<Guid> OnEnd;

		/// <summary>
		/// GetOrAdd collapses repeats, so muting the same session twice still skips only one server
		/// change set.
		/// </summary>
		public void Mute(Guid session) => mutedEvent.GetOrAdd(session, false);

		/// <summary>
		/// Injects a change set into the same dispatch path as server pushes. With the default
		/// checkMute of false, mutes are neither checked nor consumed.
		/// </summary>
		public void PushChangeSet(ChatEventChangeSetDTO changeSet, bool checkMute = false)
			=> ChangeSetHandler(changeSet, checkMute);

		#endregion

		#region - IChatAPI -

		/// <summary>
		/// Raised from CallBackHandlers for each ChatGetToken packet. The request helpers also
		/// subscribe to it for the duration of one request to receive deferred replies.
		/// </summary>
		public event EventHandler<ChatGetTokenResponse> GetTokenCallback;

		/// <summary>
		/// Also serves as the deferred-reply channel for GetChats and GetChatsAsync.
		/// </summary>
		public event EventHandler<ChatGetChatsResponse> GetChatsCallback;

		public event EventHandler<ChatGetUsersResponse> GetUsersCallback;

		public event EventHandler<ChatGetLinksResponse> GetLinksCallback;

		/// <summary>
		/// Also serves as the deferred-reply channel for GetMessages and GetMessagesAsync.
		/// </summary>
		public event EventHandler<ChatGetMessagesResponse> GetMessagesCallback;

		public event EventHandler<ChatGetMessagesByIDsResponse> GetMessagesByIDsCallback;

		public event EventHandler<ChatGetStatusResponse> GetStatusCallback;

		/// <summary>
		/// Also serves as the deferred-reply channel for SendMessageAsync.
		/// </summary>
		public event EventHandler<ChatSendMessageResponse> SendMessageCallback;

		public event EventHandler<ChatSendMessageStatusResponse> SendMessageStatusCallback;

		#endregion

#nullable enable
		/// <summary>
		/// Sends a token request with a new session and waits, via GetTokenCallback, if the server
		/// only accepts it at first. The lambdas attach and detach the helper's filtered handler.
		/// </summary>
		ApiResponse<ChatGetTokenResponse> IChatAPI.GetToken() => this.ExecuteSyncCommandWithCallback<ChatGetTokenRequest, ChatGetTokenResponse>(i => GetTokenCallback += i, i => GetTokenCallback -= i, TIMEOUT);

		ApiResponse<ChatGetChatsResponse> IChatAPI.GetChats() => this.ExecuteSyncCommandWithCallback<ChatGetRequest, ChatGetChatsResponse>(i => GetChatsCallback += i, i => GetChatsCallback -= i, TIMEOUT);

		/// <summary>
		/// Uses the single-stage path, so the server's direct reply is the final result and no
		/// callback event is involved.
		/// </summary>
		ApiResponse<ImproveEmptyResponse> IChatAPI.SetChatParameter(ChatSetParametersRequest request) => this.ExecuteSyncCommand<ChatSetParametersRequest, ImproveEmptyResponse>(request, TIMEOUT);

		ApiResponse<ChatGetUsersResponse> IChatAPI.GetUsers() => this.ExecuteSyncCommandWithCallback<ChatGetUsersRequest, ChatGetUsersResponse>(i => GetUsersCallback += i, i => GetUsersCallback -= i, TIMEOUT);

		ApiResponse<ChatGetLinksResponse> IChatAPI.GetLinks() => this.ExecuteSyncCommandWithCallback<ChatGetLinksRequest, ChatGetLinksResponse>(i => GetLinksCallback += i, i => GetLinksCallback -= i, TIMEOUT);

		/// <summary>
		/// The caller's request is sent as it is. A session the caller has set is kept and used for
		/// callback matching; an unset one is filled in.
		/// </summary>
		ApiResponse<ChatGetMessagesResponse> IChatAPI.GetMessages(ChatGetMessagesRequest request) => this.ExecuteSyncCommandWithCallback<ChatGetMessagesRequest, ChatGetMessagesResponse>(request, i => GetMessagesCallback += i, i => GetMessagesCallback -= i, TIMEOUT);

		ApiResponse<ChatGetMessagesByIDsResponse> IChatAPI.GetMessagesByIDs(ChatGetMessagesByIDsRequest request) => this.ExecuteSyncCommandWithCallback<ChatGetMessagesByIDsRequest, ChatGetMessagesByIDsResponse>(request, i => GetMessagesByIDsCallback += i, i => GetMessagesByIDsCallback -= i, TIMEOUT);

		ApiResponse<ChatSendMessageStatusResponse> IChatAPI.SendMessageStatus(ChatSendMessageStatusRequest request) => this.ExecuteSyncCommandWithCallback<ChatSendMessageStatusRequest, ChatSendMessageStatusResponse>(request, i => SendMessageStatusCallback += i, i => SendMessageStatusCallback -= i, TIMEOUT);

		/// <summary>
		/// Single-stage, like SetChatParameter: the direct reply to the enqueue request is
		/// returned.
		/// </summary>
		ApiResponse<ImproveEmptyResponse> IChatAPI.ChatEnqueueUploadAttachment(ChatEnqueueUploadAttachmentRequest request) => this.ExecuteSyncCommand<ChatEnqueueUploadAttachmentRequest, ImproveEmptyResponse>(request, TIMEOUT);

		ApiResponse<ImproveEmptyResponse> IChatAPI.ChatSetAttachmentState(ChatSetAttachmentStateRequest request) => this.ExecuteSyncCommand<ChatSetAttachmentStateRequest, ImproveEmptyResponse>(request, TIMEOUT);

		/// <summary>
		/// Async version of GetToken. Cancelling the token throws OperationCanceledException
		/// instead of returning an ApiResponse.
		/// </summary>
		Task<ApiResponse<ChatGetTokenResponse>> IChatAPI.GetTokenAsync(System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatGetTokenRequest, ChatGetTokenResponse>(i => GetTokenCallback += i, i => GetTokenCallback -= i, TIMEOUT, cancellationToken);

		Task<ApiResponse<ChatGetChatsResponse>> IChatAPI.GetChatsAsync(System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatGetRequest, ChatGetChatsResponse>(i => GetChatsCallback += i, i => GetChatsCallback -= i, TIMEOUT, cancellationToken);

		Task<ApiResponse<ChatGetUsersResponse>> IChatAPI.GetUsersAsync(System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatGetUsersRequest, ChatGetUsersResponse>(i => GetUsersCallback += i, i => GetUsersCallback -= i, TIMEOUT, cancellationToken);

		Task<ApiResponse<ChatGetLinksResponse>> IChatAPI.GetLinksAsync(System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatGetLinksRequest, ChatGetLinksResponse>(i => GetLinksCallback += i, i => GetLinksCallback -= i, TIMEOUT, cancellationToken);

		/// <summary>
		/// Async version of GetMessages, using the caller's request and GetMessagesCallback for a
		/// deferred reply.
		/// </summary>
		Task<ApiResponse<ChatGetMessagesResponse>> IChatAPI.GetMessagesAsync(ChatGetMessagesRequest request, System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatGetMessagesRequest, ChatGetMessagesResponse>(request, i => GetMessagesCallback += i, i => GetMessagesCallback -= i, TIMEOUT, cancellationToken);

		Task<ApiResponse<ChatGetMessagesByIDsResponse>> IChatAPI.GetMessagesByIDsAsync(ChatGetMessagesByIDsRequest request, System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatGetMessagesByIDsRequest, ChatGetMessagesByIDsResponse>(request, i => GetMessagesByIDsCallback += i, i => GetMessagesByIDsCallback -= i, TIMEOUT, cancellationToken);

		/// <summary>
		/// Sends a chat message and, when the server first answers RequestIsAccepted, awaits the
		/// SendMessageCallback whose session matches.
		/// </summary>
		Task<ApiResponse<ChatSendMessageResponse>> IChatAPI.SendMessageAsync(ChatSendMessageRequest request, System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatSendMessageRequest, ChatSendMessageResponse>(request, i => SendMessageCallback += i, i => SendMessageCallback -= i, TIMEOUT, cancellationToken);

		Task<ApiResponse<ChatSendMessageStatusResponse>> IChatAPI.SendMessageStatusAsync(ChatSendMessageStatusRequest request, System.Threading.CancellationToken cancellationToken) => this.ExecuteSyncCommandWithCallbackAsync<ChatSendMessageStatusRequest, ChatSendMessageStatusResponse>(request, i => SendMessageStatusCallback += i, i => SendMessageStatusCallback -= i, TIMEOUT, cancellationToken);

#nullable disable
	}
}
