using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Hands out one shared HttpClient, wrapped in a container, to the threads that call a web
    /// service. A container is replaced when a caller asks for a new client (after a failed call)
    /// or when it is older than the lifetime; a replaced container disposes its client once the
    /// last thread using it has unregistered.
    /// </summary>
    public class NORMETOHttpClientHandler : IDisposable
    {
        private readonly Func<HttpClient> createHttpClient;
        private readonly long lifetimeInMilliseconds;
        private readonly bool disposeRetiredContainers;
        private readonly object lockObj = new object();
        private NORMETOHttpClientContainer current;
        private bool disposed;

        public NORMETOHttpClientHandler(Func<HttpClient> createHttpClient, long lifetimeInMilliseconds, bool disposeRetiredContainers)
        {
            if (createHttpClient == null) throw new ArgumentNullException("createHttpClient");
            this.createHttpClient = createHttpClient;
            this.lifetimeInMilliseconds = lifetimeInMilliseconds;
            this.disposeRetiredContainers = disposeRetiredContainers;
        }

        /// <summary>
        /// The current container, registered to the calling thread; a new one when recreate is
        /// true, when there is none yet or when the current one has outlived the lifetime.
        /// </summary>
        public NORMETOHttpClientContainer retrieveValidContainer(bool recreate)
        {
            lock (lockObj)
            {
                if (disposed) throw new ObjectDisposedException("NORMETOHttpClientHandler");
                if (recreate || current == null || current.isExpired(lifetimeInMilliseconds))
                {
                    if (current != null) current.retire(disposeRetiredContainers);
                    current = new NORMETOHttpClientContainer(createHttpClient());
                }
                current.registerThread();
                return current;
            }
        }

        public void Dispose()
        {
            lock (lockObj)
            {
                if (disposed) return;
                disposed = true;
                if (current != null) current.retire(true);
                current = null;
            }
        }
    }

    /// <summary>One HttpClient and the threads that are using it.</summary>
    public class NORMETOHttpClientContainer
    {
        private readonly object lockObj = new object();
        private readonly Dictionary<int, int> threadUseCounts = new Dictionary<int, int>();
        private readonly DateTime createdUtc = DateTime.UtcNow;
        private bool retired;
        private bool disposeWhenUnused;
        private HttpClient httpClient;

        public NORMETOHttpClientContainer(HttpClient httpClient)
        {
            this.httpClient = httpClient;
        }

        public HttpClient HttpClientM
        {
            get { lock (lockObj) { return httpClient; } }
        }

        internal bool isExpired(long lifetimeInMilliseconds)
        {
            return lifetimeInMilliseconds > 0 && (DateTime.UtcNow - createdUtc).TotalMilliseconds > lifetimeInMilliseconds;
        }

        internal void registerThread()
        {
            lock (lockObj)
            {
                int id = Thread.CurrentThread.ManagedThreadId;
                int count;
                threadUseCounts.TryGetValue(id, out count);
                threadUseCounts[id] = count + 1;
            }
        }

        /// <summary>Ends every use of this container by the calling thread.</summary>
        public void unregisterThread()
        {
            lock (lockObj)
            {
                threadUseCounts.Remove(Thread.CurrentThread.ManagedThreadId);
                disposeIfUnused();
            }
        }

        internal void retire(bool disposeWhenUnused)
        {
            lock (lockObj)
            {
                retired = true;
                this.disposeWhenUnused = disposeWhenUnused;
                disposeIfUnused();
            }
        }

        private void disposeIfUnused()
        {
            if (retired && disposeWhenUnused && threadUseCounts.Count == 0 && httpClient != null)
            {
                httpClient.Dispose();
                httpClient = null;
            }
        }
    }
}
