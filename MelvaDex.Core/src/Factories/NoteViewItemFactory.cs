/*
 * Builds note list items from note records, or refreshes an existing item in place. Every path
 * goes through the four-argument Create, which resolves the resource service for the delete label
 * and formats the timestamp for display.
 */
using System;
using MvvmCross;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class NoteViewItemFactory
    {
        /// <summary>
        /// Copies the fresh values onto the existing instance instead of replacing it, so any list
        /// holding oldItem keeps the same object; its Id is left as it was.
        /// </summary>
        public static void Update(NoteViewItem oldItem, NoteModel noteModel)
        {
            var newItem = Create(noteModel.Id, noteModel.Title, noteModel.Content, noteModel.TimeStamp);

            oldItem.Title = newItem.Title;
            oldItem.Content = newItem.Content;
            oldItem.TimeStamp = newItem.TimeStamp;
            oldItem.DeleteTitle = newItem.DeleteTitle;
        }

        public static NoteViewItem Create(NoteModel noteModel)
        {
            return Create(noteModel.Id, noteModel.Title, noteModel.Content, noteModel.TimeStamp);
        }

        public static NoteViewItem Create(string id, string title, string content, DateTimeOffset timestamp)
        {
            var resourceService = Mvx.IoCProvider.Resolve<IResourceService>();

            return new NoteViewItem
            {
                Id = id, 
                Title = title,
                Content = content,
                TimeStamp = timestamp.ToLocalTime().ToString("dd.MM.yyyy"),
                DeleteTitle = resourceService.GetText("delete")
            };
        }
    }
}
