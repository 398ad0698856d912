/*
 * Opens gateway websockets on demand and turns each request/response exchange into an observable
 * that yields one reply. Session opens a short-lived socket, sends a session request once it
 * connects, waits for the broker reply whose message id matches, then releases the socket.
 * OnDemandAttach keeps its socket in Connection, forwards incoming messages to the broker and
 * waits for the matching attach reply. IpcConnectFromOndemandAttach awaits that reply and, when
 * configuration discovery is among the reported categories, subscribes to discovery, disconnecting
 * on any error. SipRegisterByConnectionType chooses the SIP registration mode from device type,
 * cloud reachability and the stored cloud-enable state.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Swordfish.NET.Collections;
using Xamarin.Essentials;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Backend;
using Comm.Connectivity;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using static Comm.Model.Gateway;
using Comm.Websocket;

namespace ByMeLib.Connections
{
  public sealed partial class IpcClient : IDisposable
  {
    /// <summary>
    /// Each subscription opens its own socket, because the work runs inside Observable.Create.
    /// </summary>
    public IObservable<SessionResponse> Session()
    {
      return Observable.Create<SessionResponse>(
        async observer =>
        {
          // The filter below captures msgId, and the connection handler sets it later, so only the
          // reply to this subscription's own request passes.
          var msgId = string.Empty;
          var url = await GetUrl().ConfigureAwait(false);
          var ws =
            new WebSocketConnection(url, false, this.Model, this.Duid, false);

          // The reply pipeline is subscribed before the socket is opened, so the broker handler is
          // already attached when a reply can arrive.
          var sub1 = Observable
            .FromEventPattern<EventArgs>(
              e => { IPConnectorBroker.Instance.OnSession += e.Invoke; }, e =>
              {
                IPConnectorBroker.Instance.OnSession -=
                  e.Invoke;
              })
            .Select(ev => ev.EventArgs as OnResponseArgs)
            .Where(res => res.Response.Msgid.Equals(msgId))
            .Timeout(this._defaultTimeout)
            .Catch((TimeoutException exception) =>
            {
              // On timeout, the socket handlers are detached and the socket released before the
              // timeout exception ends the sequence.
              Unsubscribe();
              ws.Release(true);
              return Observable.Throw<OnResponseArgs>(
                new ByMeIpcTimeoutException("Session timeout, MsgId: " +
                                            msgId));
            })
            .Do(res =>
            {
              // This step runs on the first matching reply, before the error check, so the socket
              // is closed whether the reply is a success or an error.
              LogBroker.Instance.TraceDebug(
                "CLOSING volatile websocket for " + Duid + ". Url: " + url);
              Unsubscribe();
              ws.Release(true);
                
              // An error response is raised as an exception, which ends the sequence with OnError
              // before SetClientParameters and Take(1).
              if (res.Response.IsError())
              {
                throw new ByMeIpcErrorException(
                  $"Session error, MsgId: {res.Response.Msgid}, Error: " +
                  $"{res.Response.Error}", res.Response.Error);
              }
            })
            .Select(res => res.Response as SessionResponse)
            .Do(this.SetClientParameters)
            .Take(1)
            .Subscribe(observer);

          // Async void because it is an event handler; an exception thrown here is caught and
          // routed to the observer.
          async void OnMessageReceived(object sender, EventArgs args)
          {
            try
            {
              LogBroker.Instance.TraceDebug("OPENED volatile websocket for " +
                                            Duid +
                                            ". Url: " + url);
              // DoSession sends the request on the connected socket and returns its message id.
              // Storing the id lets the filter recognise the reply.
              msgId = await IPConnectorBroker.DoSession(
                  sender as WebSocketConnection, Duid,
                  SecureCommunicationManager.GetIfSecure())
                .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
              // If sending fails, the socket is cleaned up and the failure goes to the observer
              // instead of escaping the async void handler.
              Unsubscribe();
              ws.Release(true);
              observer.OnError(ex);
            }
          }
            
          void OnConnectionError(object sender, EventArgs args)
          {
            observer.OnError(
              new ByMeWebsocketException(
                "ERROR volatile websocket, Url: " + url));
          }

          void OnConnectionDestroyed(object sender, EventArgs args)
          {
            // A server-side close detaches the handlers before the error is reported.
            Unsubscribe();
            observer.OnError(
              new ByMeWebsocketException(
                "Volatile websocket closed by server, Url: " + url));
          }

          void Unsubscribe()
          {
            if (ws != null)
            {
              ws.IncomingMessage -= this.Connection_OnMessageReceived;
              ws.ConnectionEstablished -= OnMessageReceived;
              ws.ConnectionError -= OnConnectionError;
              ws.ConnectionDestroyed -= OnConnectionDestroyed;
            }
          }

          // The handlers are attached before Open, so the ConnectionEstablished event that
          // triggers the request is not missed.
          ws.IncomingMessage += this.Connection_OnMessageReceived;
          ws.ConnectionEstablished += OnMessageReceived;
          ws.ConnectionDestroyed += OnConnectionDestroyed;
          ws.ConnectionError += OnConnectionError;
          ws.Open();
          // Disposing the returned subscription disposes the reply pipeline, which removes the
          // broker handler.
          return sub1;
        });
    }
    /// <summary>
    /// Unlike Session, the socket is stored in Connection and stays open after the reply, and its
    /// incoming messages are handed to the broker here.
    /// </summary>
    public IObservable<AttachResponse> OnDemandAttach(
      ConcurrentObservableCollection<IpcClient> connectedGateway,
      ConcurrentObservableCollection<IpcClient> connectingGateway,
      string password)
    {
      return Observable.Create<AttachResponse>(async observer =>
      {
        var msgId = string.Empty;
        var url = await this.GetUrl().ConfigureAwait(false);
        this.Connection = new WebSocketConnection(
          url, false, this.Model, this.Duid, false);
        var sub1 = Observable
          .FromEventPattern<EventArgs>(
            e => { IPConnectorBroker.Instance.OnAttach += e.Invoke; },
            e =>
            {
              IPConnectorBroker.Instance.OnAttach -=
                e.Invoke;
            })
          .Select(ev => ev.EventArgs as OnResponseArgs)
          .Where(res => res.Response.Msgid.Equals(msgId))
          .Timeout(this._defaultTimeout)
          .Catch((TimeoutException exception) => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException(
                       "Attach timeout, MsgId: " + msgId)))
          .Do(res =>
          {
            // An error reply is thrown as an exception, which ends the sequence with OnError
            // before SetClientParameters and Take(1).
            if (res.Response.IsError())
            {
              throw new ByMeIpcErrorException(
                $"Attach error, MsgId: {res.Response.Msgid}, Error: " +
                $"{res.Response.Error}", res.Response.Error);
            }
          })
          .Select(res => res.Response as AttachResponse)
          .Do(this.SetClientParameters)
          .Take(1)
          .Subscribe(observer);

        void OnIncomingMessage(object sender, EventArgs args)
        {
          var message = (args as WssIncomingMessageEventArgs)?.Message;
          LogBroker.Instance.TraceDebug("OnDemand WS message, key = " + Duid +
                                        ", message = \"" + message + "\"");
          // Incoming messages go to the broker keyed by Duid, so the broker can dispatch replies
          // such as the attach response.
          IPConnectorBroker.Instance.HandleResponse(Duid, message);
        }

        async void OnMessageReceived(object sender, EventArgs args)
        {
          LogBroker.Instance.TraceDebug("OPENED not volatile websocket for " +
                                        Duid +
                                        ". Url: " + url);
          // ManageExecAttach sends the attach request for this gateway type and returns the
          // message id the filter waits for.
          msgId = await this.ManageExecAttach(GetGatewayType()).ConfigureAwait((false));
        }
          
        void OnMessageError(object sender, EventArgs args)
        {
          this.Connection?.UnsubscribeAllEvents();
          LogBroker.Instance.TraceDebug("ERROR websocket for " + Duid +
                                        ". Url: " + url);
          observer.OnError(
            new ByMeWebsocketException(
              "ERROR volatile websocket, Url: " + url));
        }

        void OnDestroyed(object sender, EventArgs args)
        {
          this.Connection?.UnsubscribeAllEvents();
          LogBroker.Instance.TraceDebug(
            $"CLOSED not volatile websocket for {Duid}.", true);
          // Completing here, before any attach reply, ends the sequence with no value. Awaiting it
          // in IpcConnectFromOndemandAttach then throws, and that method's catch handles it.
          observer.OnCompleted();
          ConnectionSetupService.Instance.RemoveFromConnectedGateway(Duid);
          ConnectionSetupService.Instance.RemoveFromConnectingGateway(
            Duid);
        }

        this.Connection.IncomingMessage += OnIncomingMessage;
        this.Connection.ConnectionEstablished += OnMessageReceived;
        this.Connection.ConnectionDestroyed += OnDestroyed;
        this.Connection.ConnectionError += OnMessageError;
        this.Connection.Open();

        return sub1;
      });
    }

    /// <summary>
    /// Marks this client as connecting, awaits the attach reply, then runs discovery or a
    /// placeholder result through subAction. Failures are reported and followed by a managed
    /// disconnect.
    /// </summary>
    public async Task IpcConnectFromOndemandAttach(
      ConcurrentObservableCollection<IpcClient> connectedGateways,
      ConcurrentObservableCollection<IpcClient> connectingGateways,
      Action<Comm.IPConnector.Response.SFDiscoveryResponse> subAction,
      string password)
    {
      // Entries are matched by Duid, so a client already added, for example by a session, is not
      // added twice.
      if (!connectingGateways.Any(ipcc => ipcc.Duid == this.Duid))
      {
        connectingGateways.Add(this);
      }
      else
      {
        LogBroker.Instance.TraceDebug(
          this.Duid + " already added by session in connectingGateways");
      }

      this.Dispose();
      try
      {
        if (UserManager.UserManager.Instance.CurrentUser == null)
        {
          // A missing user is raised with code 12 and handled by the catch below, which reports
          // the error and disconnects.
          throw new ByMeIpcErrorException("CurrentUser is null", 12);
        }
        IObservable<SFDiscoveryResponse> discoverObs;
        // Awaiting the observable yields its last value, which Take(1) limits to the attach
        // response. Timeouts and error replies are rethrown here.
        var aresp = await this.OnDemandAttach(connectedGateways, connectingGateways, password);
        if (aresp == null)
        {
          LogBroker.Instance.TraceWarning("AttachResponse is null");
          this.ManagedDisconnect(connectedGateways, connectingGateways);
          return;
        }

        LogBroker.Instance.TraceDebug("Attach response");
        // Only the first result's category list is checked.
        var category =
          aresp.Result.FirstOrDefault()?.Sfcategory;

        // By default a single empty SFDiscoveryResponse is emitted, so subAction still runs once
        // when the gateway does not offer configuration discovery.
        discoverObs = Observable.Return(new SFDiscoveryResponse());
        if (category != null && category.Contains(
          IPConnectorProtocol.SystemFunctionCategory[
            IPConnectorProtocol.SystemFunctionCategoryKeys
              .ConfigurationDiscovery]))
        {
          discoverObs = this.OnDemandConfDiscovery();
        }

        // The subscription is kept in StreamSub. A discovery error disconnects the gateway and
        // then reports the error.
        this.StreamSub = discoverObs.Subscribe((Comm.IPConnector.Response.SFDiscoveryResponse subRes) =>
        {
          subAction?.Invoke(subRes);
        }, (System.Exception ex2) =>
        {
          this.ManagedDisconnect(connectedGateways, connectingGateways);
          this.IpcError(ex2);
        });
      }
      catch (Exception ex)
      {
        this.IpcError(ex);
        this.ManagedDisconnect(connectedGateways, connectingGateways);
      }
    }

    private async Task<bool> IsCloudReachable()
    {
      // The server check runs only when the device reports a connection, because &&
      // short-circuits.
      return ConnectivityMonitor.Instance.IsConnected &&
             await ConnectivityMonitor.CheckServerIsReachable(
               Endpoint.CheckConnectivityUrl, "IsCloudReachable");
    }

    private async Task SipRegisterByConnectionType()
    {
      var isMts = Constants.UIMeasure.DeviceType.IsMts();
      // ConfigureAwait(true) resumes on the captured context before the realm is obtained and
      // queried.
      var sb = await IsCloudReachable().ConfigureAwait(true);
      var realm = ByMeRealmProvider.GetRealm();
      // Finds this gateway's cloud entry and reads the value of its SFE_State_CloudEnable state. A
      // missing entry or state gives null.
      var cloudSfEnable = Queries.GetCloudSf(realm).ToList().Find(x => x.GatewayUid == this.Duid)
        ?.States?.FirstOrDefault(x => x.Sfetype == "SFE_State_CloudEnable")?.Value;
      // A null or empty value counts as enabled. For example, null gives true, "Enabled" gives
      // true and "Disabled" gives false.
      var hasCloudParams = string.IsNullOrEmpty(cloudSfEnable) ||
                            cloudSfEnable == "Enabled";
      // Cloud registration (true) needs all three conditions: not an MTS device, cloud reachable
      // and cloud enabled. Every other case registers with false, and both calls run on the main
      // thread.
      if (!isMts && sb && hasCloudParams)
      {
        MainThread.BeginInvokeOnMainThread(
          () => { this.SipRegister(true); });
      }
      else
      {
        MainThread.BeginInvokeOnMainThread(() => { this.SipRegister(false); });
      }
      // The realm is disposed only after the query result has been materialised with ToList and
      // its value read.
      realm.TryDispose();
    }
  }
}
