/*
 * Pairs a Message with two DateTime values and an integer ID. The constructor sets both time and
 * timemain to the same moment, so they differ only if a caller later changes one of them.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    public class Ack
    {
        public Message message;

        public DateTime time;

        public DateTime timemain;

        public int ID;

        public Ack(Message message, DateTime time, int id)
        {
            this.message = message;
            this.time = (this.timemain = time);
            this.ID = id;
        }
    }
}
