/*
 * Keeps a fixed array of SQLite connections, each slot tagged with the thread that created it and
 * an in-use flag, so a thread can reuse its own idle connections. A caller takes a connection from
 * GetConnection and hands it to ReleaseConnection, which marks a pooled one idle or closes an
 * unpooled one. Every array access happens under syncLock. Connections are created here but not
 * opened.
 */
using System;
using System.Threading;
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    internal class SQLiteConnectionForPool {
        private bool _locked;
        private SQLiteConnection _connection;
        private int _theadID;
        internal SQLiteConnectionForPool(SQLiteConnection connection) {
            this._connection = connection;
            this._locked = false;
        }

        internal bool Looked {
            get {
                return (_locked);
            }
            set {
                this._locked = value;
            }
        }

        internal SQLiteConnection Connection {
            get {
                return (_connection);
            }
        }

        internal int ThreadID {
            get {
                return (_theadID);
            }
            set {
                _theadID = value;
            }
        }

        internal void Close() {
            _connection.Close();
        }
    }

    internal class SQLiteConnectionPool : IDisposable {
        /// <summary>
        /// Slot count, 7 by default; once every slot is filled, further connections are handed out
        /// unpooled.
        /// </summary>
        private short _maxSize;
        private object syncLock;
        private SQLiteConnectionForPool[] _pool;

        internal SQLiteConnectionPool()
            : this(7) {
                
        }

        internal SQLiteConnectionPool(short maxSize) {
            _maxSize = maxSize;
            syncLock = new object();
            IniPool();
        }

        private void IniPool() {
            if (_pool == null) this._pool = new SQLiteConnectionForPool[_maxSize];
        }

        internal SQLiteConnection
GetConnection(string connectionStr) {
            lock (syncLock) {
                int cnt = 0;
                for (int i = 0; i < _pool.Length; i++) {
                    // Only slots of the calling thread whose connection string matches ignoring
                    // case are considered. The first idle one is claimed, and a second busy match
                    // returns a fresh unpooled connection, so a thread already holding two pooled
                    // connections gets an unpooled third.
                    if (_pool[i] != null && _pool[i].ThreadID == Thread.CurrentThread.ManagedThreadId && _pool[i].Connection.ConnectionString.Equals(connectionStr, StringComparison.CurrentCultureIgnoreCase)) {
                        cnt++;
                        if (!_pool[i].Looked) {
                            _pool[i].Looked = true;
                            return _pool[i].Connection;
                        } else if (cnt == 2) return new SQLiteConnection(connectionStr);
                    }
                }

                SQLiteConnection conn = new SQLiteConnection(connectionStr);

                // With no reusable slot, the new connection goes into the first empty slot, marked
                // busy and owned by this thread; if no slot is empty it is returned unpooled.
                for (int i = 0; i < _pool.Length; i++) {
                    if (_pool[i] == null) {
                        _pool[i] = new SQLiteConnectionForPool(conn);
                        _pool[i].Looked= true;
                        _pool[i].ThreadID = Thread.CurrentThread.ManagedThreadId;
                        break;
                    }
                }
                return conn;
            }
        }

        internal void ReleaseConnection(SQLiteConnection connection) {
            lock (syncLock) {
                for (int i = 0; i < _pool.Length; i++) {
                    if (_pool[i] != null && _pool[i].Connection == connection) {
                        _pool[i].Looked = false;
                        return;
                    }
                }
                connection.Close();
            }
        }

        internal void Close() {
            lock (syncLock) {
                for (int i = 0; i < _pool.Length; i++) {
                    // Only idle slots are closed and emptied; connections still marked busy stay
                    // in the array.
                    if (_pool[i] != null && !_pool[i].Looked) {
                        _pool[i].Close(); _pool[i] = null;
                    }
                }
            }
        }

        ~SQLiteConnectionPool() {
            Close();
        }

        public void Dispose() {
            Close();
        }
    }
}
