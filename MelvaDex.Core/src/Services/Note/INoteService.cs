/*
 * Note storage that streams notes as NoteViewItem values and updates a note's title and content in
 * place by id.
 */
using System;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Note
{
    public interface INoteService : IDatabaseService<NoteModel>
    {
        IObservable<NoteViewItem> ReadAll();

        void Update(string id, string title, string content);
    }
}
