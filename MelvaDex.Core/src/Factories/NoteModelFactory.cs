/*
 * Creates note records with the current UTC time as their timestamp.
 */
using System;
using MelvaDex.Core.Models;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class NoteModelFactory
    {
        /// <summary>
        /// A brand-new note gets a random GUID string as its Id and starts with empty content.
        /// </summary>
        public static NoteModel Create(string title)
        {
            return new NoteModel
            {
                Id = Guid.NewGuid().ToString(),
                Title = title,
                Content = string.Empty,
                TimeStamp = DateTimeOffset.UtcNow
            };
        }

        /// <summary>
        /// The caller's id is kept, but the timestamp is still reset to now, so saving an existing
        /// note marks it as changed at this moment.
        /// </summary>
        public static NoteModel Create(string id, string title, string content)
        {
            return new NoteModel
            {
                Id = id,
                Title = title,
                Content = content,
                TimeStamp = DateTimeOffset.UtcNow
            };
        }
    }
}
