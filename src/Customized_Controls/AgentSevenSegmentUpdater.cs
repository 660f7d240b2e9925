/*
 * Copies sensor names, values and colours onto an array of Temperature_Seven_Segment displays,
 * pairing sensor i with display i. The array is held by reference, so the caller and this class
 * share it.
 */
using System.Collections.Generic;


namespace ATP.Customized_Controls
{
    /// <summary>
    /// One temperature sensor: its name and last value (-127 = no reading)
    /// </summary>
    public class Agent
    {
        public string Name { get; private set; }
        public int Value { get; set; }

        public Agent(string name, int value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// Shows sensor i on display i
    /// </summary>
    public class AgentSevenSegmentUpdater
    {
        private Temperature_Seven_Segment[] m_arDisplays;

        public AgentSevenSegmentUpdater(Temperature_Seven_Segment[] displays)
        {
            m_arDisplays = displays;
        }

        public void UpdateAll(List<Agent> agents)
        {
            // Stops at the shorter list: 6 agents on 4 displays update displays 0 to 3 only, and
            // spare displays keep their old text.
            for (int i = 0; i < agents.Count && i < m_arDisplays.Length; i++)
            {
                m_arDisplays[i].SensorText = agents[i].Name;
                m_arDisplays[i].SensorValue = agents[i].Value;
            }
        }

        public void UpdateAllSensorColors(Sensors_Colors color)
        {
            foreach (Temperature_Seven_Segment display in m_arDisplays)
                display.SensorColor = color;
        }

        /// <summary>
        /// Each display blanks its value text but keeps its name.
        /// </summary>
        public void ResetSensors()
        {
            foreach (Temperature_Seven_Segment display in m_arDisplays)
                display.ResetSensor();
        }

        /// <summary>
        /// An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        public void ResetSensor(int index)
        {
            m_arDisplays[index].ResetSensor();
        }

        /// <summary>
        /// Writes only the value; the name and colour stay as they were.
        /// </summary>
        public void UpdateValue(int index, int value)
        {
            m_arDisplays[index].SensorValue = value;
        }
    }
}
