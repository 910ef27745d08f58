/*
 * BlockTypeCollection is a typed ArrayList of BlockType items that also works as a wizard cursor.
 * The private lastIdx field holds the current step and is shared by every navigation member.
 * ResetWizard sets it to -1, before the first step. GetNext and GetPreviouse move it by one and
 * then call GetStep, which finds the block for that step. When the step runs past the last block,
 * GetStep wraps back to step 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.Controls;

namespace TalviTia.GripsNow.UserInterface.DisplayOptions
{
    [Serializable(), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class BlockTypeCollection : ArrayList
    {
        public BlockType Add(BlockType obj)
        {
            this.Add(((object)(obj)));
            return obj;
        }

        public new BlockType Add()
        {
            return Add(new BlockType());
        }

        public void Insert(int index, BlockType obj)
        {
            this.Insert(index, ((object)(obj)));
        }

        public void Remove(BlockType obj)
        {
            this.Remove(((object)(obj)));
        }

        public new BlockType this[int index]
        {
            get
            {
                return ((BlockType)(base[index]));
            }
            set
            {
                base[index] = ((object)(value));
            }
        }

        /// <summary>
        /// -1 means no step is selected yet. GetNext moves it to 0 on its first call.
        /// </summary>
        private int lastIdx = -1;

        /// <summary>
        /// The setter does no range check. A position with no matching block is only handled when
        /// GetStep next runs.
        /// </summary>
        public int CurrentPosition
        {
            get { return lastIdx; }
            set { lastIdx = value; }
        }

        public BlockType Current
        {
            // Reading this property is not side-effect free, because GetStep can reset and advance
            // lastIdx when no block carries the current step.
            get
            {
                return GetStep(lastIdx);
            }
        }

        public void ResetWizard()
        {
            lastIdx = -1;
        }

        public BlockType GetNext()
        {
            // The pre-increment changes the stored position before the lookup. After ResetWizard
            // the first call looks for step 0.
            return GetStep(++lastIdx);
        }

        public BlockType GetPreviouse()
        {
            // From position 2 this moves to 1. From position 0 it moves to -1, which GetStep
            // treats like any other missing step.
            return GetStep(--lastIdx);
        }

        /// <summary>
        /// When no block carries the current step, the position resets and moves to step 0; when step 0 has no block, null is returned.
        /// </summary>
        public BlockType GetStep(int idx)
        {
            // The match compares each block's WizardStep with the stored position lastIdx. The
            // first block in list order wins.
            foreach (BlockType obj in this)
            {
                if (obj.WizardStep.Equals(lastIdx))
                {
                    return obj;
                }
            }

            if (lastIdx == 0)
            {
                return null;
            }

            // For example, with blocks at steps 0, 1 and 2 and the position at 2, GetNext moves to
            // 3. No block matches, so this resets to -1, and GetNext returns the step-0 block with
            // the position at 0.
            ResetWizard();
            return GetNext();
        }

       /// <summary>
       /// Counts the blocks whose WizardStep was set explicitly, not the highest step number.
       /// Blocks without a step do not count.
       /// </summary>
       public int StepCount
        {
            get
            {
                int count = 0;
                foreach (BlockType blockObj in this)
                {
                    if (blockObj.__WizardStepSpecified)
                    {
                        count++;
                    }
                }

                return count;
            }
        }
    }
}
