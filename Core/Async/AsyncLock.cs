/*
 * Lets callers wait for a lock without blocking a thread. A SemaphoreSlim with a single slot
 * guards entry, and awaiting LockAsync yields a disposable whose Dispose frees that slot for the
 * next waiter. Each acquisition must be disposed exactly once, usually with using. A second
 * Release would exceed the semaphore's maximum of 1 and throw.
 */
using Core.Extensions;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Async
{
	public sealed class AsyncLock
	{
        /// <summary>
        /// One completed task is built once and reused for every acquisition, so an uncontended
        /// lock hands back an existing task.
        /// </summary>
        private readonly Task<IDisposable> releaser;
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public AsyncLock()
		{
            releaser = Task.FromResult(
                (IDisposable)new Releaser(this)
                );
        }

        public Task<IDisposable> LockAsync()
        {
            var wait = semaphore.WaitAsync();
            if (wait.IsCompleted)
            {
                return releaser;
            }
            else
            {
                return wait.ContinueWith((_, state) => (IDisposable)state,
                    releaser.Result,
                    CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously,
                    TaskScheduler.Default);
            }
        }

        private sealed class Releaser:IDisposable
        {
            private readonly AsyncLock toRelease;

            internal Releaser(AsyncLock toRelease)
            {
                this.toRelease = toRelease;
            }

            public void Dispose()
            {
                toRelease.semaphore.Release();
            }
        }

    }
}
