/*
 * Enables and shows or hides menu items according to a list of button settings matched by item
 * name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    class ToolStripButtonsOptions
    {
        /// <summary>
        /// Visits the item and its direct drop-down children only. Children that are not menu
        /// items, such as separators, arrive as null and are skipped by SetOptions.
        /// </summary>
        public void SetOptionsRecursive(ToolStripMenuItem item, List<ToolStripButtonsOptionsType> buttonConfigs)
        {            
            if(item == null)
            {
                return;
            }

            SetOptions(item, buttonConfigs);

            foreach (ToolStripItem subItem in item.DropDownItems)
            {
                SetOptions(subItem as ToolStripMenuItem, buttonConfigs);
            }
        }

        public void SetOptions(ToolStripMenuItem item, List<ToolStripButtonsOptionsType> buttonConfigs)
        {
            if (buttonConfigs == null || item == null)
            {
                return;
            }

            // The first setting whose Name equals the item's name wins. Items without a match keep
            // their current Enabled and Visible state.
            ToolStripButtonsOptionsType config = buttonConfigs.Find(c => c.Name.Equals(item.Name));

            if (config != null)
            {
                item.Enabled = config.Enabled;
                item.Visible = config.Visible;
            }
        }
    }
}
