/*
 * Pairs a beat count with an Event kind and stores the pair in binary as two 32-bit integers:
 * beats first, then the event as its enum number. The reader constructor and Read consume exactly
 * what Write emits, in the same order.
 */
namespace GuitarEdit.guitar
{
    public class Node
    {
        public Event eventType;
        public int beats;

        /// <summary>
        /// Members are numbered from 0 in declaration order, and that number is what Write stores,
        /// so inserting or reordering members changes the meaning of saved data.
        /// </summary>
        public enum Event
        {
            A,
            B,
            X,
            Y,
            NoLights,
            WhiteLights,
            RedLights,
            BlueLights,
            Fire,
            BlueSparks,
            StrobeLights,
            Pose1,
            Pose2,
            Pose3,
            Pose4
        }

        public void Set(int beats, Event e)
        {
            this.beats = beats;
            this.eventType = e;
        }

        public Node(int beats, Event e)
        {
            this.beats = beats;
            this.eventType = e;
        }

        public Node(System.IO.BinaryReader reader)
        {
            this.beats = reader.ReadInt32();
            this.eventType = (Event)reader.ReadInt32();
        }

        public void Read(System.IO.BinaryReader reader)
        {
            this.beats = reader.ReadInt32();
            this.eventType = (Event)reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(this.beats);
            writer.Write((int)this.eventType);
        }
    }
}
