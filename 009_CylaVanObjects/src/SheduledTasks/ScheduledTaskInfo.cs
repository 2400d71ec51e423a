/*
 * Scheduled task that pairs the TaskInfo base data with a ScheduleInfo and saves both to binary
 * streams and to database commands. The binary form is the base data followed by the schedule. The
 * database form maps id, active and name to parameters and adds the schedule's own parameters. It
 * then stores the command as a type code plus a blob holding only the command's payload. Reading a
 * database row reverses this, creating the command through CommandFactory and filling it from the
 * blob, while State combines the schedule's date range with the Active flag.
 */
using BelneLin.Common;
using CylaVan.Objects.Properties;
using GALVETIX.Time;
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using BelneLin.Database;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Сценарий планировщика
    /// </summary>
    public class ScheduledTaskInfo : TaskInfo
    {
        // -------------------------------------------------------------------------------
        /// <summary>
        /// Планировщик
        /// </summary>
        private ScheduleInfo m_scheduler = new ScheduleInfo();

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Создает объект
        /// </summary>
        public ScheduledTaskInfo()
        {
            // Only the parameterless constructor assigns the default name; the other two take
            // values from the data they read.
            Name = Resources.Default_ScheduledTaskName;
        }
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="reader">Ридер с информацией</param>
        public ScheduledTaskInfo(DbDataReader reader) 
        {
            // Calls the DbDataReader overload, which fills the fields from the reader's current
            // row.
            Deserialize(reader);
        }
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="reader">Бинарный читатель</param>
        public ScheduledTaskInfo(BinaryReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// Тип объекта
        /// </summary>
        public override ObjectType ObjectType
        {
            get { return ObjectType.ScheduledTask; }
        }
        
        /// <summary>
        /// Состояние задачи
        /// </summary>
        public ScheduledTaskState State
        {
            get
            {
                // The checks run in order, so a start date in the future gives Wait before
                // anything else. A paused task whose start is tomorrow therefore still reports
                // Wait, and a date equal to MinValue counts as unset and is skipped.
                if ((m_scheduler.StartDate != DateTimeEx.MinValue) && (m_scheduler.StartDate > DateTimeEx.Today))
                {
                    return ScheduledTaskState.Wait;
                }

                // A stop date before today gives Disabled, while a stop date equal to today still
                // passes this check.
                if ((m_scheduler.StopDate != DateTimeEx.MinValue) && (m_scheduler.StopDate < DateTimeEx.Today))
                {
                    return ScheduledTaskState.Disabled;
                }

                // Inside the date range, the Active flag decides between Paused and Active.
                if (!Active)
                {
                    return ScheduledTaskState.Paused;
                }

                return ScheduledTaskState.Active;
            }
        }

        /// <summary>
        /// Планировщик
        /// </summary>
        public ScheduleInfo Scheduler
        {
            get { return m_scheduler; }
        }

        /// <summary>
        /// Создает копию объекта
        /// </summary>
        /// <returns>Копия объекта</returns>
        public ScheduledTaskInfo Clone()
        {
            // Clone copies the task by writing it to memory and reading it back through the
            // BinaryReader constructor, so only what Serialize writes is carried over.
            var memStream = new MemoryStream();
            var memWriter = new BinaryWriter(memStream);
            Serialize(memWriter);
            memWriter.Flush();
            // Rewinding is needed because the writer leaves the position at the end of the data.
            memStream.Seek(0, SeekOrigin.Begin);

            return new ScheduledTaskInfo(new BinaryReader(memStream));
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer)
        {
            // The base data must come first, matching the order Deserialize reads.
            base.Serialize(writer);
            m_scheduler.Serialize(writer);
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный ридер</param>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // A new ScheduleInfo replaces the old instance rather than filling it in place.
            m_scheduler = new ScheduleInfo(reader);
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="command">SQL-команда</param>
        public void Serialize(TrboCommand command)
        {
            command.AddParameter("@id", ID);
            command.AddParameter("@active", Active);
            command.AddParameter("@name", Name);

            m_scheduler.Serialize(command);

            // The type is narrowed to a byte and then widened to int, which matches the
            // Convert.ToByte the database loader applies to this column.
            command.AddParameter("@command_type", (int)(byte)Command.CommandType);

            // Unlike CommandFactory.Serialize, no type byte goes into the blob, because the type
            // is stored in its own column.
            using (var memStream = new MemoryStream())
            {
                var memWriter = new BinaryWriter(memStream);
                Command.Serialize(memWriter);
                memWriter.Flush();
                command.AddParameter("@command_data", memStream.ToArray());
            }
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Ридер с информацией</param>
        public void Deserialize(DbDataReader reader)
        {
            ID = Convert.ToInt32(reader["id"]);
            Active = Convert.ToBoolean(reader["active"]);
            Name = Convert.ToString(reader["name"]);

            m_scheduler = new ScheduleInfo(reader);

            var commandType = (CommandType)Convert.ToByte(reader["command_type"]);

            // A type code with no matching class leaves Command null, and the blob is then not
            // read.
            Command = CommandFactory.CreateCommand(this, commandType);

            if (Command != null)
            {
                // The command_data column is cast directly to a byte array, so it must hold binary
                // data.
                using (var memStream = new MemoryStream((byte[])reader["command_data"]))
                {
                    BinaryReader memReader = new BinaryReader(memStream);
                    Command.Deserialize(memReader);
                }
            }
        }
    }
}
