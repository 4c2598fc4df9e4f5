/*
 * Loads the terminal and the store list from local replicated data, putting a placeholder terminal
 * in place of a missing one and an empty list in place of a null store list.
 */
using System.Collections.Generic;
using LSRetail.Omni.Domain.DataModel.Base.Setup;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;

namespace LSRetail.Omni.Domain.Services.Pos.Terminals
{
    public interface ILocalTerminalRepository
    {
        // null when the terminal is not replicated.
        Terminal GetTerminal(string terminalId);
        List<Store> GetStores();
    }

    public class TerminalService
    {
        // An UnknownTerminal when it is not there; features are never null.
        public Terminal GetTerminal(ILocalTerminalRepository repository, string terminalId)
        {
            Terminal terminal = repository.GetTerminal(terminalId);
            if (terminal == null)
            {
                // The placeholder keeps the requested id.
                return new UnknownTerminal(terminalId);
            }
            if (terminal.Features == null)
            {
                // This changes the returned terminal object itself rather than a copy.
                terminal.Features = new Features();
            }
            return terminal;
        }

        public List<Store> GetStores(ILocalTerminalRepository repository)
        {
            return repository.GetStores() ?? new List<Store>();
        }
    }
}
