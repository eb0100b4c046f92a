/*
 * Searches instructions by text and yields matches as InstructionViewItem values.
 */
using System;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Instruction
{
    public interface IInstructionService
    {
        IObservable<InstructionViewItem> FindInstruction(string searchText);
    }
}
