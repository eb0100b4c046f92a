/*
 * Stores notes through the generic database service for NoteModel. A note is created from a title
 * via the factory, and all notes are read as a stream of view items. Updates change title, content
 * and timestamp inside the instance's Write callback, then publish an update message.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.Messages;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Note
{
    public class NoteService : DatabaseService<NoteModel>, INoteService
    {
        public void Create(string title)
        {
            var entity = NoteModelFactory.Create(title);
            Create(entity);

        }

        public IObservable<NoteViewItem> ReadAll()
        {
            // ToObservable replays the stored notes one by one and then completes; each note is
            // mapped to a view item as it is enumerated.
            return GetInstance().All<NoteModel>()
                .Select(NoteViewItemFactory.Create).ToObservable(); 
        }

        public void Update(string id, string title, string content)
        {
            var realm = GetInstance();
            var entity = Read(id);
            realm.Write(() =>
            {
                entity.Title = title;
                entity.Content = content;
                entity.TimeStamp = DateTimeOffset.UtcNow;

            });

            // Published only after the write, so receivers see the new title, content and
            // timestamp on the entity.
            Messenger.Publish(new UpdateMessage<NoteModel>(this, entity));

        }

    }
}
