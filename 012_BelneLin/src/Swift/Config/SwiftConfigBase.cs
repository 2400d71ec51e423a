using System.Collections.Generic;

namespace BelneLin.Swift.Config
{
    /// <summary>
    /// Part of a device configuration that goes into device memory as page-aligned blocks.
    /// </summary>
    public abstract class SwiftConfigObj
    {
        /// <summary>
        /// Renders the object as one block at memoffset and advances memoffset past it; null when
        /// there is nothing to write.
        /// </summary>
        protected abstract MemBlock ToMemBlock(ref int memoffset);

        public virtual void ToMemBlocks(List<MemBlock> blocks, ref int memoffset)
        {
            MemBlock block = ToMemBlock(ref memoffset);
            if (block != null)
            {
                blocks.Add(block);
            }
        }

        public abstract bool Validate(SwiftConfig cfg);
    }

    /// <summary>
    /// A device configuration: the handler pool that handlers refer to by index, and the
    /// multi-tasks.
    /// </summary>
    public class SwiftConfig
    {
        public List<SwiftConfigObj> SwiftHandlersPool = new List<SwiftConfigObj>();
        public List<SwiftConfigObj> SwiftMultiTasks = new List<SwiftConfigObj>();
    }
}
