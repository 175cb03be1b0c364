/*
 * Decoupled publish/subscribe for one event type. Handlers come in four kinds: sync, awaited
 * async, fire-and-forget async, and awaited async returning bool. Each kind has an untokened list
 * plus per-token lists. A publish without a token reaches only untokened handlers, and a publish
 * with a token reaches only that token's handlers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using XmppService.Model;

namespace XmppService.EventAggregator {
    public class EventAggregator<TEvent> where TEvent : System.EventArgs {
        /// <summary>
        /// Backing field for Instance; statics of a generic class are per closed type, so each
        /// TEvent has its own aggregator and handler lists.
        /// </summary>
        private static EventAggregator<TEvent> s_eventAggregator;
        /// <summary>
        /// 业务层类通过该唯一实例订阅和发布事件，以达到业务层事件之间的订阅和发布解耦。
        /// </summary>
        public static EventAggregator<TEvent> Instance {
            get {
                // Lazy creation here keeps only the first instance stored, so threads reading
                // Instance at once on first use all get the same instance.
                if (s_eventAggregator == null) {
                    System.Threading.Interlocked.CompareExchange(ref s_eventAggregator, new EventAggregator<TEvent>(), null);
                }
                return s_eventAggregator;
            }
            // Setting replaces the shared instance for all later reads; setting null makes the
            // next read create a fresh, empty one.
            set => s_eventAggregator = value;
        }

        /// <summary>
        /// Each dictionary maps a token to its own handler list; a list is created on the first
        /// subscribe with that token and is never removed, even when emptied.
        /// </summary>
        private readonly ConcurrentDictionary<string, ThreadSafeList<Func<object, TEvent, Task>>> _asyncWaitEventHandlersWithToken = new ConcurrentDictionary<string, ThreadSafeList<Func<object, TEvent, Task>>>();
        private readonly ConcurrentDictionary<string, ThreadSafeList<Func<object, TEvent, Task>>> _asyncFireAndForgetEventHandlersWithToken = new ConcurrentDictionary<string, ThreadSafeList<Func<object, TEvent, Task>>>();
        private readonly ConcurrentDictionary<string, ThreadSafeList<Func<object, TEvent, Task<bool>>>> _asyncWaitEventHandlersWithResultAToken = new ConcurrentDictionary<string, ThreadSafeList<Func<object, TEvent, Task<bool>>>>();
        private readonly ThreadSafeList<Func<object, TEvent, Task>> _asyncWaitEventHandlers = new ThreadSafeList<Func<object, TEvent, Task>>();
        private readonly ThreadSafeList<Func<object, TEvent, Task>> _asyncFireAndForgetEventHandlers = new ThreadSafeList<Func<object, TEvent, Task>>();
        private readonly ThreadSafeList<Func<object, TEvent, Task<bool>>> _asyncWaitEventHandlersWithResult = new ThreadSafeList<Func<object, TEvent, Task<bool>>>();


        private readonly ConcurrentDictionary<string, ThreadSafeList<Action<object, TEvent>>> _syncEventHandlersWithToken = new ConcurrentDictionary<string, ThreadSafeList<Action<object, TEvent>>>();

        /// <summary>
        /// Sync handlers without a token; Publish reaches them only when no token is given.
        /// </summary>
        private readonly ThreadSafeList<Action<object, TEvent>> _syncEventHandlers = new ThreadSafeList<Action<object, TEvent>>();

        /// <summary>
        /// 私有构造函数，防止被外部实例化。
        /// </summary>
        private EventAggregator() {

        }

        /// <summary>
        /// 订阅具有返回值的异步带await的事件的方式,如果需要区分同类型事件的异步监听返回值，可以传递token，不需要则可以不传递
        /// </summary>
        /// <param name="asyncHandler">订阅者异步事件处理回调方法</param>
        /// <param name="token">可选，如有区分同类型事件的异步，可以传递token标记彼此，否则可以不传递，如果传递只能取消指定token的事件和回调，不带token的取消市不能的,不带token类型，请使用Unsubscribe进行事件回调取消</param>
        public void SubscribeAsyncWait(Func<object, TEvent, Task> asyncHandler, string token = null) {
            // A null token and an empty token both count as no token.
            if (String.IsNullOrEmpty(token)) {
                _asyncWaitEventHandlers.Add(asyncHandler);
            }
            else {
                // GetOrAdd keeps one list per token, so two subscribers racing on a new token end
                // up in the same list.
                var asyncSkimhandlerList = _asyncWaitEventHandlersWithToken.GetOrAdd(token, _ => new ThreadSafeList<Func<object, TEvent, Task>>());
                asyncSkimhandlerList.Add(asyncHandler);
            }

        }

        /// <summary>
        /// 订阅异步有等待的事件，只有对事件的所有异步都返回后继续执行后续业务逻辑，带token则只通知指定token的回调
        /// </summary>
        /// <param name="asyncHandler"></param>
        /// <param name="token"></param>
        public void SubscribeAsyncWaitResult(Func<object, TEvent, Task<bool>> asyncHandler, string token = null) {
            // These handlers are called only by PublishAsyncWithResult, never by PublishAsync.
            if (String.IsNullOrEmpty(token)) {
                _asyncWaitEventHandlersWithResult.Add(asyncHandler);
            }
            else {
                // Result handlers for a token are kept apart from plain awaited ones, so the same
                // token can be used for both kinds without mixing them.
                var asyncWaitHandlersWithResult = _asyncWaitEventHandlersWithResultAToken.GetOrAdd(token, _ => new ThreadSafeList<Func<object, TEvent, Task<bool>>>());
                asyncWaitHandlersWithResult.Add(asyncHandler);
            }
        }

        /// <summary>
        /// 订阅异步触发即忘的方式，只管发布后不需要等待其它回调执行完毕继续执行后续逻辑
        /// </summary>
        /// <param name="asyncHandler"></param>
        /// <param name="token"></param>
        public void SubscribeAsyncFireAndForget(Func<object, TEvent, Task> asyncHandler, string token = null) {
            // These handlers are started by PublishAsync after its awaited handlers and are never
            // awaited.
            if (String.IsNullOrEmpty(token)) {
                _asyncFireAndForgetEventHandlers.Add(asyncHandler);
            }
            else {
                var fireAndForgethandlerList = _asyncFireAndForgetEventHandlersWithToken.GetOrAdd(token, _ => new ThreadSafeList<Func<object, TEvent, Task>>());
                fireAndForgethandlerList.Add(asyncHandler);
            }
        }

        /// <summary>
        /// 订阅同步方式事件,如果需要区分同类型事件的异步监听返回值，可以传递token，不需要则可以不传递
        /// </summary>
        /// <param name="handler">发布者异步事件处理回调方法</param>
        /// <param name="token">可选，如有区分同类型事件的异步，可以传递token标记彼此，否则可以不传递，如果传递只能取消指定token的事件和回调，不带token的取消市不能的,不带token类型，请使用Unsubscribe进行取消</param>
        public void Subscribe(Action<object, TEvent> handler, string token = null) {
            if (String.IsNullOrEmpty(token)) {
                _syncEventHandlers.Add(handler);
            }
            else {
                var syncHandlerList = _syncEventHandlersWithToken.GetOrAdd(token, _ => new ThreadSafeList<Action<object, TEvent>>());
                syncHandlerList.Add(handler);
            }

        }

        /// <summary>
        /// 取消异步订阅
        /// </summary>
        /// <param name="asyncHandler">取消订阅者异步事件处理回调方法</param>
        public void UnsubscribeAsyncWait(Func<object, TEvent, Task> asyncHandler, string token = null) {
            // A handler subscribed with a token can only be removed with that same token; the
            // untokened list is not searched.
            if (String.IsNullOrEmpty(token)) {
                _asyncWaitEventHandlers.Remove(asyncHandler);
            }
            else if (_asyncWaitEventHandlersWithToken.TryGetValue(token, out ThreadSafeList<Func<object, TEvent, Task>> asyncSkimhandlerList)) {
                asyncSkimhandlerList.Remove(asyncHandler);
            }

        }

        /// <summary>
        /// 取消异步事件
        /// </summary>
        /// <param name="asyncHandler">取消订阅者异步事件处理回调方法</param>
        public void UnsubscribeAsyncFireAndForget(Func<object, TEvent, Task> asyncHandler, string token = null) {
            if (String.IsNullOrEmpty(token)) {
                _asyncFireAndForgetEventHandlers.Remove(asyncHandler);
            }
            else if (_asyncFireAndForgetEventHandlersWithToken.TryGetValue(token, out ThreadSafeList<Func<object, TEvent, Task>> asyncSkimhandlerList)) {
                asyncSkimhandlerList.Remove(asyncHandler);
            }
        }

        /// <summary>
        /// 取消同步订阅
        /// </summary>
        /// <param name="handler">取消订阅者同步事件处理回调方法</param>
        public void Unsubscribe(Action<object, TEvent> handler, string token = null) {
            // Same token rule as the async unsubscribes: pass the token used to subscribe.
            if (String.IsNullOrEmpty(token)) {
                _syncEventHandlers.Remove(handler);
            }
            else if (_syncEventHandlersWithToken.TryGetValue(token, out ThreadSafeList<Action<object, TEvent>> syncHandlerList)) {
                syncHandlerList.Remove(handler);
            }
        }

        /// <summary>
        /// 发布同步事件
        /// </summary>
        /// <param name="source">发布对象</param>
        /// <param name="ev">发布事件参数</param>
        public bool Publish(object source, TEvent ev, string token = null) {
            // The result says whether any handler was registered, not whether they succeeded; an
            // unknown token or an empty list gives false.
            var isSuccess = false;
            if (String.IsNullOrEmpty(token)) {
                var handlerList = _syncEventHandlers.Snapshot();
                if (handlerList.Count > 0) {
                    isSuccess = true;
                }
                foreach (Action<object, TEvent> handler in handlerList) {
                    // Handlers run in order on the publishing thread; an exception stops the rest
                    // and propagates to the caller.
                    handler(source, ev);
                }
            }
            else if (_syncEventHandlersWithToken.TryGetValue(token, out ThreadSafeList<Action<object, TEvent>> syncEventHandlers)) {
                // With a token, only that token's handlers run; untokened ones are skipped even if
                // present.
                var handlerList = syncEventHandlers.Snapshot();
                if (handlerList.Count > 0) {
                    isSuccess = true;
                }
                foreach (Action<object, TEvent> handler in handlerList) {
                    handler(source, ev);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 发布异步事件
        /// </summary>
        /// <param name="source">发布对象</param>
        /// <param name="ev">发布事件参数</param>
        public async Task PublishAsync(object source, TEvent ev, string token = null) {
            if (String.IsNullOrEmpty(token)) {
                // Awaited one after another in list order, so each handler waits for the previous
                // one to finish.
                foreach (Func<object, TEvent, Task> handler in _asyncWaitEventHandlers.Snapshot()) {
                    // A fault here propagates and skips the remaining handlers, including every
                    // fire-and-forget one.
                    await handler(source, ev);
                }
                foreach (Func<object, TEvent, Task> handler in _asyncFireAndForgetEventHandlers.Snapshot()) {
                    // The task is discarded, so its result and faults are not observed here.
                    _ = handler(source, ev);
                }
                // Without a token the method returns here, so tokened handlers are never reached.
                return;
            }

            // With a token, the tokened awaited handlers run first and the tokened fire-and-forget
            // ones after; either list may be absent.
            if (_asyncWaitEventHandlersWithToken.TryGetValue(token, out ThreadSafeList<Func<object, TEvent, Task>> asyncSkimhandlerList)) {
                foreach (Func<object, TEvent, Task> handler in asyncSkimhandlerList.Snapshot()) {
                    await handler(source, ev);
                }
            }

            if (_asyncFireAndForgetEventHandlersWithToken.TryGetValue(token, out ThreadSafeList<Func<object, TEvent, Task>> skimhandlerList)) {
                // Tokened fire-and-forget handlers are started even when the token has no awaited
                // handlers.
                foreach (Func<object, TEvent, Task> handler in skimhandlerList.Snapshot()) {
                    _ = handler(source, ev);
                }
            }
            
        }

        /// <summary>
        /// 发布异步事件并返回处理结果
        /// </summary>
        /// <param name="source">发布对象</param>
        /// <param name="ev">发布事件参数</param>
        /// <returns></returns>
        public async Task<List<bool>> PublishAsyncWithResult(object source, TEvent ev, string token = null) {
            // Results line up with handler order, so handlers returning true, throwing, then
            // returning false give [true, false, false]; no handlers or an unknown token give an
            // empty list.
            var results = new List<bool>();
            if (String.IsNullOrEmpty(token)) {
                foreach (Func<object, TEvent, Task<bool>> handler in _asyncWaitEventHandlersWithResult.Snapshot()) {
                    try {
                        // Handlers are awaited one at a time, so a slow handler delays all later
                        // ones.
                        var result = await handler(source, ev);
                        results.Add(result);
                    }
                    catch (OperationCanceledException) {
                        // Cancellation and any other exception both count as false and do not stop
                        // the remaining handlers.
                        results.Add(false);
                    }
                    catch {
                        results.Add(false);
                    }
                }

            }
            else if (_asyncWaitEventHandlersWithResultAToken.TryGetValue(token, out ThreadSafeList<Func<object, TEvent, Task<bool>>> asyncWaitHandlersWithResult)) {
                // Same handling as the untokened branch, applied to this token's list.
                foreach (Func<object, TEvent, Task<bool>> handler in asyncWaitHandlersWithResult.Snapshot()) {
                    try {
                        var result = await handler(source, ev);
                        results.Add(result);
                    }
                    catch (OperationCanceledException) {
                        results.Add(false);
                    }
                    catch {
                        results.Add(false);
                    }
                }
            }

            return results;
        }
    }
}
