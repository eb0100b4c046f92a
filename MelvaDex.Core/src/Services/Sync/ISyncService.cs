/*
 * Runs either a full sync or the initial sync, and completes with Unit.
 */
using System;
using System.Reactive;

namespace MelvaDex.Core.Services.Sync
{
    public interface ISyncService
    {
        IObservable<Unit> SyncAll();

        IObservable<Unit> SyncAllInitial();
    }
}
