/*
 * Builds a condition on the outcome of another handler, named by its HandlerID. Validate must run
 * first: it looks the ID up in the config's handler pool and keeps that handler's position in the
 * pool. RenderParameters then writes a header byte that combines the condition ID with the wanted
 * result. After it comes the pool position, not the ID.
 */
using System;
using System.IO;
using BelneLin.Swift.Config;

namespace BelneLin.Swift.Conditions
{
    public class SwiftResultOfTheHandler : SwiftCondition
    {
        public enum HandlerResult : byte
        {
            HandlerHasExecuted = 0,
            HandlerHasNotExecuted = 1,
            Any = 2,
        }
        // ---------------------------------------------
        public HandlerResult Result;
        // ---------------------------------------------
        protected int m_iIndex = -1;
        // ---------------------------------------------
        public int HandlerID = -1;
        // ---------------------------------------------
        public SwiftResultOfTheHandler() : base(SwiftConditionID.Swift_ResultOfTheHandler)
        {

        }
        // ---------------------------------------------
        public override bool Validate(SwiftConfig cfg)
        {
            // ---------------------------------------------
            if (cfg.SwiftHandlersPool == null || HandlerID == -1)
                return false;
            // ---------------------------------------------
            m_iIndex = cfg.SwiftHandlersPool.FindIndex(reg => ((SwiftHandler)reg).ID == HandlerID);
            // ---------------------------------------------
            return -1 != m_iIndex;
        }
        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
            if (-1 == m_iIndex)
                throw new ArgumentException();
            // ---------------------------------------------
            int value = (byte)ConditionID;
            // The result is added to the condition ID before the 0x80 flag is applied. For
            // example, Any (2) turns an ID of 0x10 into 0x12, and into 0x92 if the condition is
            // not last.
            value += (byte)Result;
            if (!islast)
                value |= 0x80;
            // ---------------------------------------------
            stream.WriteByte((byte)value);
            // The index found by Validate is written here; a value of -1 would already have thrown
            // above.
            Formatter.PackU32var(stream, (uint)m_iIndex);
            // ---------------------------------------------
        }
        // ---------------------------------------------
    }
}
