/*
 * Starts the program once on a temporary SQLite file, writes process records into that file with
 * plain SQL, and drives real Windows Forms controls from the test thread by pumping its messages.
 * SetRecords calls Start itself, so DatabaseFile is set before it is used. MessageBoxAnswers
 * answers boxes from a Windows Forms timer, so it only acts while the test pumps messages through
 * WaitUntil, Pump or Show. Field and Call reach non-public members by reflection.
 */
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.UI;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garretor.Dispenser.Tests
{
    /// <summary>
    /// Sets the program up once through its own start on a temporary database, fills the database
    /// and drives the real forms by pumping their messages.
    /// </summary>
    internal static class TestApp
    {
        /// <summary>
        /// Guards the one-time start, so callers on several threads still run Program.Start only
        /// once.
        /// </summary>
        private static readonly object StartLock = new object();

        public static string DatabaseFile { get; private set; }

        public static void Start()
        {
            lock (StartLock)
            {
                // DatabaseFile doubles as the started flag; it is set before Program.Start, so a
                // start that throws is not tried again.
                if (DatabaseFile == null)
                {
                    // The GUID, written as 32 hex digits by the N format, gives each run a fresh
                    // file in the temp folder.
                    DatabaseFile = Path.Combine(Path.GetTempPath(), $"dispenser-tests-{Guid.NewGuid():N}.db");
                    Program.Start(DatabaseFile);
                }
            }
        }

        public static ProcessDataEntity Record(string unitId, DateTime start, DateTime? end, ProcessResultType result, string processId = "P")
        {
            return new ProcessDataEntity { UnitId = unitId, ProcessStartTime = start, ProcessEndTime = end, ProcessResult = result, ProcessId = processId };
        }

        /// <summary>
        /// Replaces every record and counter clear time of the database with the given records.
        /// </summary>
        public static void SetRecords(IEnumerable<ProcessDataEntity> records)
        {
            Start();
            // The delete statements replace schema.sql as the first command, because the tables
            // already exist in this file.
            WriteRecords(DatabaseFile, records, "DELETE FROM ProcessDataEntity; DELETE FROM ProcessCountClearEntity;");
        }

        /// <summary>
        /// Writes records into a database file that holds the program's schema.
        /// </summary>
        public static void WriteRecords(string file, IEnumerable<ProcessDataEntity> records, string firstSql = null)
        {
            using var connection = new SqliteConnection($"Data Source={file}");
            connection.Open();
            using var command = connection.CreateCommand();
            // With no firstSql, all of schema.sql runs as one command to build the tables in a new
            // file.
            command.CommandText = firstSql ?? File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
            command.ExecuteNonQuery();
            foreach (ProcessDataEntity record in records)
            {
                using var insert = connection.CreateCommand();
                insert.CommandText = "INSERT INTO ProcessDataEntity (ProcessId, UnitId, ProcessStartTime, ProcessEndTime, ProcessResult) VALUES ($p, $u, $s, $e, $r)";
                insert.Parameters.AddWithValue("$p", record.ProcessId);
                insert.Parameters.AddWithValue("$u", record.UnitId);
                // Times are stored as text to the second, so 14:05:07.800 is written as 14:05:07.
                insert.Parameters.AddWithValue("$s", record.ProcessStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // The cast to object lets a missing end time fall back to DBNull, which the
                // database stores as NULL.
                insert.Parameters.AddWithValue("$e", (object)record.ProcessEndTime?.ToString("yyyy-MM-dd HH:mm:ss") ?? DBNull.Value);
                // The result is stored as the enum's integer value.
                insert.Parameters.AddWithValue("$r", (int)record.ProcessResult);
                insert.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds; fails after 20 seconds.
        /// </summary>
        public static void WaitUntil(Func<bool> condition, string what = "the awaited state")
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before any pumping, so one that already holds returns at
            // once.
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(20))
                {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                // DoEvents runs queued BeginInvoke callbacks and timer ticks, among them
                // MessageBoxAnswers; the short sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps messages for a while, for work that should not happen.
        /// </summary>
        public static void Pump(int milliseconds = 500)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Shows a control in a form of its own.
        /// </summary>
        public static Form Show(Control control)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(1000, 700) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            // Pumping lets the form create its handles and lay out before the test touches the
            // control.
            Pump(100);
            return form;
        }

        public static T Field<T>(object target, string name)
        {
            // GetField returns null for an unknown name, so a misspelled name ends in a
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // GetMethod throws AmbiguousMatchException when the name is overloaded.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
    }

    /// <summary>
    /// Answers every message box that opens while it lives with the given answer, and keeps their
    /// captions, in the order they appeared.
    /// </summary>
    internal sealed class MessageBoxAnswers : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the thread that pumps messages, every 50 milliseconds
        /// here.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly DialogResult _answer;

        public MessageBoxAnswers(DialogResult answer)
        {
            _answer = answer;
            _timer.Tick += (sender, e) =>
            {
                // A set Tag marks a box already handled, so a box still visible on the next tick
                // is not counted twice.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.Tag == null).ToList())
                {
                    box.Tag = this;
                    Captions.Add(box.Text);
                    // The close is queued onto the box's own thread rather than done inside the
                    // tick.
                    box.BeginInvoke(new Action(() =>
                    {
                        // The result is set before Close, so the box closes with the given answer.
                        box.DialogResult = _answer;
                        box.Close();
                    }));
                }
            };
            _timer.Start();
        }

        public List<string> Captions { get; } = new List<string>();

        public void Dispose()
        {
            // Stopping the timer leaves any box that opens afterwards unanswered.
            _timer.Dispose();
        }
    }
}
