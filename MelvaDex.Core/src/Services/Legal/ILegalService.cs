/*
 * Streams legal entries as view items, each with its own navigation action.
 */
using System;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Legal
{
    public interface ILegalService
    {
        IObservable<LegalViewItem> ReadAll();

        void ClearNavigation();
    }
}
