/*
 * Wraps a private List<T> behind one ReaderWriterLockSlim: reads and copies take the read lock,
 * and changes take the write lock. Add, Remove, RemoveAll and Clear queue their event calls inside
 * the lock and fire them only after it is released, so handlers never run under it. Most methods
 * catch exceptions, write them to the console and return a default value instead of throwing, but
 * Snapshot and Count let errors propagate. TryModifyFoundItem and TryUpdateItem change contents
 * without raising any event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace XmppService.Model
{
    public class ThreadSafeList<T>
    {
        // 事件定义
        public event Action<T> OnItemAdded;
        public event Action<T> OnItemRemoved;
        public event Action OnCollectionChanged;

        // 私有字段
        private readonly List<T> _items = new List<T>();
        /// <summary>
        /// The lock is created with the default NoRecursion policy, so entering it again on a
        /// thread that already holds it throws LockRecursionException. Because of this, predicates
        /// and actions passed into Find, RemoveAll or TryModifyFoundItem must not call back into
        /// this list.
        /// </summary>
        private readonly System.Threading.ReaderWriterLockSlim _lock = new System.Threading.ReaderWriterLockSlim();

        // 构造函数
        public ThreadSafeList() { }

        /// <summary>
        /// No lock is taken because the object is not yet shared. Calling with no arguments gives
        /// an empty list, and no events fire for these initial items.
        /// </summary>
        public ThreadSafeList(params T[] items)
        {
            _items.AddRange(items);
        }

        // 属性
        public IReadOnlyList<T> Items
        {
            // Returns a read-only wrapper over a fresh copy, so later Adds do not show through and
            // callers cannot change the stored list. On error it yields an empty collection.
            get
            {
                _lock.EnterReadLock();
                try
                {
                    // 将内部数据的副本封装在 ReadOnlyCollection 中返回
                    return new System.Collections.ObjectModel.ReadOnlyCollection<T>(new List<T>(_items));
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error in Items getter: " + e.Message);
                    return new System.Collections.ObjectModel.ReadOnlyCollection<T>(new List<T>());
                }
                finally
                {
                    _lock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Makes the same copy as Items, but returns it as a writable List&lt;T&gt; and without a
        /// catch, so errors reach the caller. Editing the returned list leaves this collection
        /// unchanged.
        /// </summary>
        public List<T> Snapshot()
        {
            _lock.EnterReadLock();
            try
            {
                var snapshot = new List<T>(_items);
                return snapshot;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }


        public int Count
        {
            get
            {
                _lock.EnterReadLock();
                try
                {
                    return _items.Count;
                }
                finally
                {
                    _lock.ExitReadLock();
                }
            }
        }

        // 方法
        public void Add(T item)
        {
            // Events are gathered here and fired only after PerformWriteOperation returns, so no
            // handler runs while the write lock is held.
            var pendingEvents = new List<Action>();

            PerformWriteOperation(() =>
            {
                _items.Add(item);
                // The queued lambda reads OnItemAdded again when it runs, so it calls whichever
                // handlers are subscribed at that moment. The null check here only decides whether
                // to queue it.
                if (OnItemAdded != null) pendingEvents.Add(() => OnItemAdded(item));
                if (OnCollectionChanged != null) pendingEvents.Add(() => OnCollectionChanged());
            });

            FireEvents(pendingEvents);
        }

        public void Remove(T item)
        {
            var pendingEvents = new List<Action>();

            PerformWriteOperation(() =>
            {
                // Removes only the first equal element, and queues nothing if none matches.
                // Example: removing a from [a, b, a] leaves [b, a] and raises one removal event.
                if (_items.Remove(item))
                {
                    if (OnItemRemoved != null) pendingEvents.Add(() => OnItemRemoved(item));
                    if (OnCollectionChanged != null) pendingEvents.Add(() => OnCollectionChanged());
                }
            });

            FireEvents(pendingEvents);
        }

        public void RemoveAll(Predicate<T> match)
        {
            var pendingEvents = new List<Action>();

            PerformWriteOperation(() =>
            {
                // 查找所有匹配项
                var itemsToRemove = _items.FindAll(match);
                // The predicate runs twice per element, once in FindAll and once here, so it must
                // give the same answer both times. Example: [1, 2, 3, 2] with x == 2 queues
                // OnItemRemoved(2) twice, then one OnCollectionChanged.
                _items.RemoveAll(match);

                // 如果有匹配的项，则为每个移除的项触发OnItemRemoved事件
                foreach (var item in itemsToRemove)
                {
                    if (OnItemRemoved != null) pendingEvents.Add(() => OnItemRemoved(item));
                }

                // 如果有任何项被移除，则触发OnCollectionChanged事件
                if (itemsToRemove.Count > 0 && OnCollectionChanged != null)
                {
                    pendingEvents.Add(() => OnCollectionChanged());
                }
            });

            FireEvents(pendingEvents);
        }

        public bool Any()
        {
            return PerformReadOperation(() => _items.Any());
        }

        public bool Any(Predicate<T> match)
        {
            return PerformReadOperation(() => _items.Any(item => match(item)));
        }

        public T Find(Predicate<T> match)
        {
            // Returns default(T) both when nothing matches and after a caught error. For value
            // types, a result such as 0 may be a real element or a miss.
            return PerformReadOperation(() => _items.Find(match));
        }

        public List<T> FindAll(Predicate<T> match)
        {
            return PerformReadOperation(() => _items.FindAll(match));
        }


        /// <summary>
        /// modifyAction runs under the write lock and raises no event. For a reference type it
        /// changes the stored object in place. For a value-type T the null test never holds, so
        /// modifyAction receives a copy (default(T) when nothing matches), the list stays
        /// unchanged, and the result is true.
        /// </summary>
        public bool TryModifyFoundItem(Predicate<T> match, Action<T> modifyAction)
        {
            // 使用写锁的原因是：我们将尝试修改集合中的某个项，需要确保这个操作不会与其他读写操作冲突
            return PerformWriteOperation(() =>
            {
                // 查找匹配的项
                var foundItem = _items.Find(match);

                // 如果没有找到匹配的项，则返回 false
                if (foundItem == null) return false;

                // 对找到的项执行修改操作
                modifyAction(foundItem);

                // 修改成功后返回 true
                return true;
            });
        }


        public int IndexOf(T item)
        {
            return PerformReadOperation(() => _items.IndexOf(item));
        }

        /// <summary>
        /// An out-of-range index is caught and logged, and the getter returns default(T) instead of
        /// throwing. For example, list[5] on a three-item list of ints gives 0.
        /// </summary>
        public T this[int index]
        {
            get
            {
                _lock.EnterReadLock();
                try
                {
                    return _items[index];
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error in indexing operation: " + e.Message);
                    return default(T);
                }
                finally
                {
                    _lock.ExitReadLock();
                }
            }
        }

        public bool TryUpdateItem(Predicate<T> match, T newItem)
        {
            // 使用写锁的原因是：我们将修改集合中的某个项，需要确保这个操作不会与其他读写操作冲突
            return PerformWriteOperation(() =>
            {
                // 根据提供的匹配器找到第一个匹配的项
                int index = _items.FindIndex(match);

                // 如果没有找到匹配的项，则返回 false ，表示没有进行更新
                if (index == -1) return false;

                // 如果找到匹配的项，则用新的项替换它
                _items[index] = newItem;

                // 更新成功后返回 true
                return true;
            });
        }

        public void Clear()
        {
            var pendingEvents = new List<Action>();

            PerformWriteOperation(() =>
            {
                // The copy lets each removed item get its own OnItemRemoved after the list is
                // emptied. Clearing an already empty list fires nothing.
                var removedItems = new List<T>(_items);
                _items.Clear();

                // 为每个被移除的元素触发OnItemRemoved事件
                foreach (var item in removedItems)
                {
                    if (OnItemRemoved != null) pendingEvents.Add(() => OnItemRemoved(item));
                }

                // 如果集合之前不为空，则触发OnCollectionChanged事件
                if (removedItems.Count > 0 && OnCollectionChanged != null) pendingEvents.Add(() => OnCollectionChanged());
            });

            FireEvents(pendingEvents);
        }

        /// <summary>
        /// Swallows any exception and returns default(TResult): false for Any, default(T) for Find,
        /// null for FindAll, and 0 for IndexOf.
        /// </summary>
        private TResult PerformReadOperation<TResult>(Func<TResult> operation)
        {
            _lock.EnterReadLock();
            try
            {
                // 执行读操作
                return operation();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in read operation: " + e.Message);
                return default(TResult);
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        private void PerformWriteOperation(Action operation)
        {
            _lock.EnterWriteLock();
            try
            {
                // 执行写操作
                operation();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in write operation: " + e.Message);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        private TResult PerformWriteOperation<TResult>(Func<TResult> operation)
        {
            _lock.EnterWriteLock();
            try
            {
                // 执行写操作
                return operation();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in write operation: " + e.Message);
                return default(TResult);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Each queued action gets its own try, so one failing handler does not stop later queued
        /// actions. Within a single multicast event, though, an exception stops the remaining
        /// subscribers of that event.
        /// </summary>
        private void FireEvents(List<Action> events)
        {
            foreach (var evt in events)
            {
                try
                {
                    evt();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error while firing event: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Builds JSON-like text under the read lock. Strings and primitives are quoted, so ints 1
        /// and 2 give ["1", "2"]. Other objects list each public property as a quoted string, with
        /// null values written as empty text and no escaping of quotes. Any exception, such as from
        /// an indexed property that GetValue cannot read, turns the whole result into "[]".
        /// </summary>
        public override string ToString()
        {
            _lock.EnterReadLock();
            try
            {
                var jsonBuilder = new System.Text.StringBuilder();
                jsonBuilder.Append("[");
                for (int i = 0; i < _items.Count; i++)
                {
                    var item = (object)_items[i]; // 强制装箱为 object 类型，以处理基础类型如 int、string
                    if (item == null)
                    {
                        jsonBuilder.Append("null");
                    }
                    else if (item is string || item.GetType().IsPrimitive)
                    {
                        // 对于字符串和基础类型，直接使用值
                        jsonBuilder.Append(string.Format("\"{0}\"", item));
                    }
                    else
                    {
                        jsonBuilder.Append("{");
                        var properties = item.GetType().GetProperties();
                        bool isFirstProperty = true;
                        foreach (var property in properties)
                        {
                            if (!isFirstProperty) jsonBuilder.Append(", ");
                            jsonBuilder.Append(string.Format("\"{0}\": \"{1}\"", property.Name, property.GetValue(item)));
                            isFirstProperty = false;
                        }
                        jsonBuilder.Append("}");
                    }
                    if (i < _items.Count - 1)
                    {
                        jsonBuilder.Append(", ");
                    }
                }
                jsonBuilder.Append("]");
                return jsonBuilder.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in ToString operation: " + e.Message);
                return "[]"; // 返回一个空的数组表示
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }
    }


}
