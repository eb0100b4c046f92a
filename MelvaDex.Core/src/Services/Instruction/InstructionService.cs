/*
 * Turns a catalog search into a stream of view items: a null REST result is dropped, each
 * instruction it holds is emitted separately, and each one is mapped through the view item
 * factory.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Instruction
{
    public class InstructionService : IInstructionService
    {

        private readonly IRestService restService;

        public InstructionService(IRestService restService)
        {
            this.restService = restService;
        }

        public IObservable<InstructionViewItem> FindInstruction(string searchText)
        {
            return restService.GetInstructions(searchText).Where(i => i != null).SelectMany(i => i.Instructions).Select(InstructionViewItemFactory.Create);
        }
    }
}
