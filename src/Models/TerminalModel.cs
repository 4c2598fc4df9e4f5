/*
 * Reads terminal and store setup from the local terminal repository through TerminalService.
 * Errors are reported through HandleUIException, and the methods then return fallback values
 * instead of throwing.
 */
using System.Collections.Generic;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Terminals;
using LSRetail.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using LSRetail.Omni.Domain.Services.Pos.Terminals;
using System;
using LSRetail.Omni.Domain.DataModel.Loyalty.Replication;
using LSRetail.Omni.Domain.DataModel.Loyalty.Baskets;
using Plugin.Settings.Abstractions;
using static Presentation.Utils.AppData;
using GUIExtensions;
using LSRetail.Omni.Domain.DataModel.Base.Setup;

namespace Presentation.Models
{
    public class TerminalModel : BaseModel
    {
        private TerminalService terminalService;
        private ILocalTerminalRepository localTerminalRepository;

        public TerminalModel(Android.Content.Context context) : base(context, null, true)
        {
            terminalService = new TerminalService();
            localTerminalRepository = new TerminalRepository();
        }

        /// <summary>
        /// On failure this returns an UnknownTerminal with the requested ID, so callers always
        /// receive a non-null terminal.
        /// </summary>
        public Terminal GetTerminal(string terminalId)
        {
            try
            {
                return terminalService.GetTerminal(localTerminalRepository, terminalId);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }

            return new UnknownTerminal(terminalId);
        }

        /// <summary>
        /// Returns an empty list after a failure, so callers can iterate over the result without a
        /// null check.
        /// </summary>
        public List<Store> GetStores()
        {
            try
            {
                return terminalService.GetStores(localTerminalRepository);
            }
            catch (Exception ex)
            {
                HandleUIException(ex);
            }

            return new List<Store>();
        }       
    }
}
