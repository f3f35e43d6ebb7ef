/*
 * Keeps a table of which board line each analog-input signal is routed to, and makes the device's
 * export calls from that table. Callers fill the table with Add and empty it with Clear or
 * ClearAll. Arm makes one export call per entry, and Reset undoes those calls and empties the
 * table. Each entry stores the source as its enum name and parses it back with Enum.TryParse at
 * every use. StartTrigger selects the trigger-export call and any other source selects the
 * sample-clock call, and any nonzero native status throws a JYDriverException.
 */
using System;
using System.Collections.Generic;

namespace VELROLIN
{
    /// <summary>
    /// The class describes the single signal export on the motherboard,integrate the functions of AI.
    /// </summary>
    public class AISignalExport
    {
        /// <summary>
        /// class Instance
        /// </summary>
        private readonly VELROLINDevice _device;

        /// <summary>
        /// store the destination where the signal source is exported to.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination
        {
            get;
            private set;
        }

        /// <summary>
        /// add the destination where the signal source is exported to.
        /// </summary>
        public void Add(AISignalExportSource source, SignalExportDestination destination)
        {
            // A destination line carries at most one source, so a second Add to the same line
            // throws, names the source already there and leaves the table unchanged.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, 
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal",Enum.GetName(typeof(SignalExportDestination),destination), Destination[destination]));
            }
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// add the destinations where the signal sources  are exported to.
        /// </summary>
        public void Add(AISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time, so if a later destination is taken, the throw
            // leaves this call's earlier entries in the table; a destination repeated inside the
            // list also throws on its second occurrence.
            for (int i = 0; i < destinations.Count; ++i){
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// clear the given destination which is exported for the given signal.
        /// </summary>
        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
            AISignalExportSource source;
            // The stored name is parsed back to the source; an entry whose name does not parse
            // makes no device call but is still removed below.
            if (Enum.TryParse(Destination[destination], out source))
            {
                if (source == AISignalExportSource.StartTrigger)
                {
                    int res = VELROLINImport.VELROLIN_AI_ExportTriggerSignal(_device.Handle, -1);//-1 for clear the export destination.
                    if (res != 0)
                    {
                        throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                    }
                }
                else
                {
                    // Any source other than StartTrigger is handled as the sample clock, and 0
                    // turns its export off.
                    int res = VELROLINImport.VELROLIN_AI_ExportSampleClock(_device.Handle, 0);
                    if (res != 0)
                    {
                        throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                    }
                }
            }
            // Removal comes after the device calls, so a failed call throws first and the entry
            // stays recorded.
            Destination.Remove(destination);
        }

        /// <summary>
        /// clear all the signal export.
        /// </summary>
        public void ClearAll()
        {
            // Every recorded entry is undone with the same calls as Clear. A failure partway
            // throws before the table is emptied, so all entries remain, including those already
            // undone on the device.
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                AISignalExportSource source;
                if (Enum.TryParse(Destination[destination], out source))
                {
                    if (source == AISignalExportSource.StartTrigger)
                    {
                        int res = VELROLINImport.VELROLIN_AI_ExportTriggerSignal(_device.Handle, -1);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                    else
                    {
                        int res = VELROLINImport.VELROLIN_AI_ExportSampleClock(_device.Handle, 0);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                }
            }
            Destination.Clear();
        }

        /// <summary>
        /// config signal export before start AI
        /// </summary>
        internal void Arm()
        {
            foreach(SignalExportDestination destination in Destination.Keys)
            {
                AISignalExportSource source;
                if(Enum.TryParse(Destination[destination], out source))
                {
                    if (source == AISignalExportSource.StartTrigger)
                    {
                        // The trigger export is aimed at its line by passing the destination's
                        // enum value as an int.
                        int res = VELROLINImport.VELROLIN_AI_ExportTriggerSignal(_device.Handle, (int)destination);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                    else
                    {
                        // The sample clock can only be exported on DIO_15. Any other recorded
                        // destination throws a plain Exception here when arming, not when it was
                        // added, and entries walked before this one have already been exported.
                        if(destination != SignalExportDestination.DIO_15)
                        {
                            throw new Exception("AI Sample Clock must be export to DIO_15)");
                        }
                        // 1 turns the sample-clock export on; this call takes no line argument.
                        int res = VELROLINImport.VELROLIN_AI_ExportSampleClock(_device.Handle, 1);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// reset once the AI task stopped
        /// </summary>
        internal void Reset()
        {
            // Makes the same device calls as ClearAll. Arm leaves the table intact, but Reset
            // empties it, so routes must be added again to be exported by the next Arm.
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                AISignalExportSource source;
                if (Enum.TryParse(Destination[destination], out source))
                {
                    if (source == AISignalExportSource.StartTrigger)
                    {
                        int res = VELROLINImport.VELROLIN_AI_ExportTriggerSignal(_device.Handle, -1);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                    else
                    {
                        int res = VELROLINImport.VELROLIN_AI_ExportSampleClock(_device.Handle, 0);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                }
            }
            Destination.Clear();
        }
        /// <summary>
        /// class constructor
        /// </summary>
        internal AISignalExport(VELROLINDevice device)
        {
            _device = device;
            // Starts with no routes, so Arm makes no device calls until Add has been called.
            Destination = new Dictionary<SignalExportDestination, string> { };
        }
    }
}
