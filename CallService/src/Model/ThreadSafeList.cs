/*
 * Keeps a List<T> behind a ReaderWriterLockSlim: readers share the read lock, and changes take the
 * exclusive write lock. Most members pass a delegate to PerformReadOperation or
 * PerformWriteOperation, which log any exception from it to the console and return a default value
 * instead of throwing. Items, Snapshot and FindAll hand out copies, so callers can walk them while
 * other threads write. Predicates and modify actions run while the lock is held.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;

namespace CallService.Model
{
    /// <summary>
    /// 线程安全的 List
    /// 封装了线程同步, 当然, 乱写一通还是有可能出错的
    /// 目前是只保证了 Items 的线程安全,
    /// 我们通过该属性获取的 IReadOnlyList<T> 是当前内容副本的只读视图
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ThreadSafeList<T>
    {
        /// <summary>
        /// Only touched while _lock is held; callers get copies or single elements, never this list
        /// itself.
        /// </summary>
        private readonly List<T> _items = new List<T>();
        /// <summary>
        /// The default constructor makes a non-recursive lock, so a thread that already holds it
        /// and enters again gets LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        public ThreadSafeList()
        {
        }

        /// <summary>
        /// Thanks to params, new ThreadSafeList&lt;int&gt;(1, 2, 3) starts with three items; no
        /// lock is needed because the object is not yet visible to other threads.
        /// </summary>
        public ThreadSafeList(params T[] items)
        {
            _items.AddRange(items);
        }
        // 返回包装集合副本的只读视图
        public IReadOnlyList<T> Items
        {
            get
            {
                // Enter is called before try, so the finally block only releases a lock that was
                // really taken.
                _lock.EnterReadLock();
                try
                {
                    // A copy taken under the read lock is wrapped, so later writes cannot break
                    // its enumeration.
                    return new ReadOnlyCollection<T>(new List<T>(_items));
                }
                catch (Exception ex)
                {
                    // 记录异常信息或向上抛出
                    Console.WriteLine("Error in Items getter: " + ex.Message);
                    // Reached only if copying throws; the caller then gets an empty list instead
                    // of the exception.
                    return new ReadOnlyCollection<T>(new List<T>());
                }
                finally
                {
                    _lock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// 创建当前列表的快照副本，返回一个新的 List<T>
        /// </summary>
        public List<T> Snapshot()
        {
            // Unlike Items, this returns a mutable List<T> owned by the caller and has no catch
            // block, so errors reach the caller.
            _lock.EnterReadLock();
            try
            {
                return new List<T>(_items);
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// The value can be stale once the lock is released, so reading Count and then indexing is
        /// not one atomic step.
        /// </summary>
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

        public void Add(T item)
        {
            // List.Remove's bool is discarded, so callers of Remove cannot tell whether the item
            // was present.
            PerformWriteOperation(() => _items.Add(item));
        }

        public void Remove(T item)
        {
            PerformWriteOperation(() => _items.Remove(item));
        }

        public void RemoveAll(Predicate<T> match)
        {
            PerformWriteOperation(() => _items.RemoveAll(match));
        }

        public bool Any()
        {
            return PerformReadOperation(() => _items.Any());
        }

        public bool Any(Predicate<T> match)
        {
            // Wrapped in a lambda because LINQ's Any takes a Func<T, bool>, not a Predicate<T>.
            return PerformReadOperation(() => _items.Any(item => match(item)));
        }

        public T Find(Predicate<T> match)
        {
            // Returns default(T) both when nothing matches and when match throws, so a null result
            // does not tell the two apart.
            return PerformReadOperation(() => _items.Find(match))!;
        }

        public List<T> FindAll(Predicate<T> match)
        {
            // List.FindAll builds a new list that the caller may change without the lock; if match
            // throws, the result is null.
            return PerformReadOperation(() => _items.FindAll(match));
        }

        /// <summary>
        /// Only the first match is passed to modifyAction, under the write lock. If the action
        /// calls back into this list, the inner Enter throws LockRecursionException, which is
        /// caught and turned into false.
        /// </summary>
        public bool TryModifyFoundItem(Predicate<T> match, Action<T> modifyAction)
        {
            return PerformWriteOperation(() =>
            {
                var foundItem = _items.Find(match);
                // 如果没有找到任何项
                if (foundItem == null) return false;
                // 找到了, 执行对每个项的操作
                modifyAction(foundItem);
                return true;
            });
        }

        public int IndexOf(T item)
        {
            return PerformReadOperation(() => _items.IndexOf(item));
        }

        public T this[int index]
        {
            get
            {
                _lock.EnterReadLock();
                try
                {
                    return _items[index];
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error in indexing operation: " + ex.Message);
                    // An out-of-range index is logged instead of thrown; for example, list[5] on a
                    // three-item list of strings gives null.
                    return default(T)!;
                }
                finally
                {
                    _lock.ExitReadLock();
                }
            }
        }

        public bool TryUpdateItem(Predicate<T> match, T newItem)
        {
            return PerformWriteOperation(() =>
            {
                // Only the first matching element is replaced; if none matches, the list is left
                // unchanged.
                var index = _items.FindIndex(match);
                if (index == -1) return false;
                _items[index] = newItem;
                return true;
            });
        }

        public void Clear()
        {
            PerformWriteOperation(() => _items.Clear());
        }

        /// <summary>
        /// Many readers can run together, but not while a writer holds the lock; if operation
        /// throws, the caller gets default(TResult), such as false for Any.
        /// </summary>
        private TResult PerformReadOperation<TResult>(Func<TResult> operation)
        {
            _lock.EnterReadLock();
            try
            {
                return operation();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in read operation: " + ex.Message);
                // 根据实际情况，可能需要返回默认值或重新抛出异常
                return default(TResult)!;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        /// <summary>
        /// Used by Add, Remove, RemoveAll and Clear; exceptions from operation are logged and
        /// swallowed, so these methods report no failure.
        /// </summary>
        private void PerformWriteOperation(Action operation)
        {
            _lock.EnterWriteLock();
            try
            {
                operation();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in write operation: " + ex.Message);
                // 暂时不重新抛出，看需求而定
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Used by TryModifyFoundItem and TryUpdateItem; a thrown exception yields false, the same
        /// result as no match.
        /// </summary>
        private TResult PerformWriteOperation<TResult>(Func<TResult> operation)
        {
            _lock.EnterWriteLock();
            try
            {
                return operation();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in write operation: " + ex.Message);
                // 根据实际情况，可能需要返回默认值或重新抛出异常
                return default(TResult)!;
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public override string ToString()
        {
            _lock.EnterReadLock();
            try
            {
                // Builds JSON-like text: null items print as null, strings and primitives are
                // quoted, and other objects list their public properties with quoted values, e.g.
                // ["1", {"Number": "100"}].
                var sb = new StringBuilder();
                sb.Append("[");

                for (int i = 0; i < _items.Count; i++)
                {
                    var item = _items[i];
                    if (item == null)
                    {
                        sb.Append("null");
                    }
                    else if (item is string || item.GetType().IsPrimitive)
                    {
                        sb.Append($"\"{item}\"");
                    }
                    else
                    {
                        sb.Append("{");
                        var properties = item.GetType().GetProperties();
                        bool isFirst = true;

                        foreach (var property in properties)
                        {
                            if (!isFirst) sb.Append(", ");
                            // If reading any property throws, as an indexer property would, the
                            // catch makes the whole result "[]".
                            sb.Append($"\"{property.Name}\": \"{property.GetValue(item)}\"");
                            isFirst = false;
                        }

                        sb.Append("}");
                    }

                    // A separator goes after every item except the last.
                    if (i < _items.Count - 1)
                    {
                        sb.Append(", ");
                    }
                }

                sb.Append("]");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in ToString operation: " + ex.Message);
                // 根据实际情况，可能需要返回默认值或重新抛出异常
                return "[]";
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }
    }
}
