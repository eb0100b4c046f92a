/*
 * Exposes the stored media entries as an observable of view items. The database read is deferred
 * until subscription, so each subscriber sees the current rows.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Media
{
    public class MediaService : DatabaseService<MediaModel>, IMediaService
    {
        public IObservable<MediaViewItem> ReadAll()
        {
            return Observable.Defer(() => Read().Select(MediaViewItemFactory.Create).ToObservable());
        }
    }
}
