using System;

namespace VELROLIN
{
    public sealed class AITrigger
    {
        /// <summary>
        /// Gets or sets trigger type.
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// Gets the digital mode setting.
        /// </summary>
        public AIDigitalTrigger Digital { get; set; }

        /// <summary>
        /// Digital settings always exist with a rising edge, so they can be set before Type is
        /// switched to Digital.
        /// </summary>
        internal AITrigger(AITriggerType type = AITriggerType.Immediate)
        {
            Digital = new AIDigitalTrigger(AIDigitalTriggerEdge.Rising);
            Type = type;
        }
    }

    public sealed class AIDigitalTrigger
    {
        /// <summary>
        /// Gets or sets trigger edge type.
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; }

        /// <summary>
        /// Gets or sets trigger edge source.
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }

        internal AIDigitalTrigger(AIDigitalTriggerEdge edge = AIDigitalTriggerEdge.Rising)
        {
            // The default digital source is DIO_0 and is used only when Type is Digital.
            Source = AIDigitalTriggerSource.DIO_0;
            Edge = edge;
        }

    }
}
