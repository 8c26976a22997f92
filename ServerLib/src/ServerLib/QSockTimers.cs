/*
 * Watches one connection for two timeouts and raises disconnect_request when either is hit. A 50
 * ms System.Timers.Timer checks how long it has been since onAnyCommand last reset the ping
 * stopwatch (65 s limit). It also checks how long the queue of sent but unanswered commands has
 * stayed non-empty (30 s limit). commandSent adds to that queue and commandProcessedOnServer
 * removes its oldest entry. The constructor only configures the timer, so nothing is checked until
 * resetAll starts it, and after a timeout the timer stays stopped until resetAll is called again.
 */
namespace ServerLib
{
    using System.Diagnostics;
    using System.Timers;
    using System.Collections.Generic;

    internal class QSockTimers
    {
        const int PING_MAX_DELAY = 65000;
        const int DISCONNECT_DELAY = 30000;
        private readonly byte qsock_id = 0;

        private readonly Timer global_timer = new Timer();
        private readonly Stopwatch unprocessed_command_sw = new Stopwatch();
        private readonly Stopwatch ping_sw = new Stopwatch();
        private readonly Queue<ushort> sent_commands = new Queue<ushort>();
        /// <summary>
        /// Static, so every QSockTimers instance shares this one lock even though each has its own
        /// queue.
        /// </summary>
        static readonly object lock_sent_commands = new object();


        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check when nobody has
        /// subscribed.
        /// </summary>
        public event DisconnectRequest disconnect_request = () => { };

        public QSockTimers(byte qsock_id)
        {
            this.qsock_id = qsock_id;
            initTimers();
        }

        public int unprocessedCommandCount
        {
            get { return sent_commands.Count; }
        }

        public void stopAllTimers()
        {
            Dbg.logFormat("QSockTimers.stopAllTimers()   qsock_id {0}", qsock_id);
            global_timer.Stop();
        }

        public void resetAll()
        {
            Dbg.logFormat("QSockTimers.resetAll()   qsock_id {0}", qsock_id);
            lock (lock_sent_commands)
            {
                Dbg.logFormat("QSockTimers.resetAll()   qsock_id {0}   lock_enetered", qsock_id);
                sent_commands.Clear();
            }
            Dbg.logFormat("QSockTimers.resetAll()   qsock_id {0}   lock_left", qsock_id);
            ping_sw.Reset();
            ping_sw.Start(); 
            unprocessed_command_sw.Reset();
            global_timer.Start();
        }

        public void commandSent(ushort command)
        {
            Dbg.logFormat("QSockTimers.commandSent( {0} )", command);
            lock (lock_sent_commands)
            {
                Dbg.logFormat("QSockTimers.commandSent( {0} ) lock_entered", command);
                sent_commands.Enqueue(command);
            }
            Dbg.logFormat("QSockTimers.commandSent( {0} ) lock_left", command);
        }

        public void commandProcessedOnServer()
        {
            Dbg.logFormat("QSockTimers.commandProcessedOnServer()");
            lock (lock_sent_commands)
            {
                Dbg.logFormat("QSockTimers.commandProcessedOnServer() lock_entered");
                if (sent_commands.Count > 0)
                {
                    // Removes the oldest entry without matching it to any command; a reply that
                    // arrives with nothing queued is ignored.
                    sent_commands.Dequeue();
                }
            }
            Dbg.logFormat("QSockTimers.commandProcessedOnServer() lock_left");
        }

        public void onAnyCommand()
        {
            ping_sw.Reset();
            ping_sw.Start();
        }

        private void initTimers()
        {
            this.global_timer.AutoReset = true;
            this.global_timer.Interval = 50;
            this.global_timer.Elapsed += globalTimerTick;
        }
        /// <summary>
        /// Runs on a thread-pool thread every 50 ms, not on the thread that calls commandSent or
        /// onAnyCommand.
        /// </summary>
        private void globalTimerTick(object sender, ElapsedEventArgs elapsed_event_args)
        {
            if (ping_sw.Elapsed.TotalMilliseconds > PING_MAX_DELAY)
            {
                stopAllTimers();
                Dbg.logWarning("QSockTimers.globalTimerTick()   qsock {0}   ping don't received, disconnect initiated!",
                    qsock_id);
                this.disconnect_request();
            }
            else 
            {
                if (sent_commands.Count > 0)
                {
                    // The first tick that sees a non-empty queue only starts the stopwatch; the 30
                    // s check begins on later ticks.
                    if (!unprocessed_command_sw.IsRunning)
                    {
                        unprocessed_command_sw.Reset();
                        unprocessed_command_sw.Start();
                        return;
                    }

                    // The stopwatch is reset only when the queue empties, so it measures how long
                    // the queue has stayed non-empty, not the age of any one command. E.g. if
                    // replies keep arriving but new commands keep the queue from emptying for 30
                    // s, this still disconnects.
                    if (unprocessed_command_sw.Elapsed.TotalMilliseconds > DISCONNECT_DELAY)
                    {
                        stopAllTimers();
                        Dbg.logWarning("QSockTimers.globalTimerTick()   qsock {0}   commands not processed, disconnect initiated!",
                            qsock_id);
                        Dbg.logWarning("QSockTimers.globalTimerTick()   qsock {0}   unprocessed commands list:",
                            qsock_id);
                        lock (lock_sent_commands)
                        {
                            Dbg.logFormat("QSockTimers.globalTimerTick()   qsock {0}   lock_entered", qsock_id);
                            foreach (ushort command in sent_commands)
                            {
                                Dbg.logWarning("   command {0}", command);
                            }
                        }
                        Dbg.logFormat("QSockTimers.globalTimerTick()   qsock {0}   lock_left", qsock_id);
                        this.disconnect_request();
                        unprocessed_command_sw.Reset();
                    }
                }
                else
                {
                    // Once the queue has drained, the stopwatch is stopped and zeroed so the next
                    // command starts a fresh 30 s window.
                    if (unprocessed_command_sw.IsRunning)
                    {
                        unprocessed_command_sw.Stop();
                        unprocessed_command_sw.Reset();
                    }
                }
            }
        }
        public delegate void DisconnectRequest();
    }
}
