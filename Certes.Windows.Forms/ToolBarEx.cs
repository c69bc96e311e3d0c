/*
 * Builds a tool bar whose buttons are kept in the order of integer priorities. Each added button
 * is recorded by string id and by priority in two sorted lists, and its image goes into the shared
 * image list. It is inserted into Buttons at the position its priority takes among the sorted
 * priority keys. Lookup, enabling and removal go through the id list, and removal also deletes the
 * image and shifts higher image indexes down so the other buttons keep their pictures.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Certes.Resources;

// Custom control designed to simplify creation of a generic ToolBar and
// manipulation of the buttons in its collection.

// This class inherits the base Window.Forms.Toolbar class, and 
// utilizes the Buttons.Insert method inherited from the base class.  The 
// images are stored in an ImageList, and the specific image is assigned to 
// be used on the button.
namespace Certes.Windows.Forms
{
	/// <summary>
	/// This class assists with building and accessing dynamic tool bars.
	/// Use it when you have a dynamic tool bar that needs to be populated
	/// on different conditions.
	/// </summary>
	public class ToolBarEx : ToolBar
	{
		// use the localized tooltip names for buttons
		private static ResourceManager _rmResources = ResourceLoader.Resources;
		private static ResourceManager _rmIntlResources = ResourceLoader.IntlResources;

		/// <summary>
		/// Created with no text or tooltip; the constructor turns it into a separator under id
		/// "separator1" at priority 0, so negative priorities land before it.
		/// </summary>
		private ToolBarButton _tbbSeparator1 = CreateNewToolBarButton(null, null);
		private ImageList _images = new ImageList();
		/// <summary>
		/// Buttons keyed by the caller's id.
		/// </summary>
		private SortedList _buttonIds = new SortedList();
		/// <summary>
		/// Buttons and separators keyed by priority; as long as every button comes through these
		/// methods, the sorted key order is the order of Buttons.
		/// </summary>
		private SortedList _buttonPriorities = new SortedList();
		
		// Constructor builds the toolbar and adds the first separator
		// assumes drop down arrows, tool tips, and text aligned right
		// sets the image list as defined.
		public ToolBarEx()
		{
			// set default appearance
			_images.ColorDepth =  ColorDepth.Depth16Bit;
			_tbbSeparator1.Style = ToolBarButtonStyle.Separator;
			// Registered like any other button, so the id "separator1" and priority 0 are taken
			// from then on.
			AddToolBarButton(_tbbSeparator1, null, System.Drawing.Color.Black, "separator1", 0);
			DropDownArrows = true;
			ShowToolTips = true;
			TextAlign = ToolBarTextAlign.Right;
			ImageList = _images;
		}

		// This method appends a button to the Button collection.  
		// It adds the image of each button to the image list, and stores the 
		// button under the priority, which gets set based on the parameter value.  
		// The ID value is for the calling object to identify the ToolBarButton
		public bool AddToolBarButton(ToolBarButton button , Image image , Color transparent , string id , int priority)
		{
			bool additionSuccessful = false;
			int priorityIndex = 0;
			int imageIndex = 0;
			// A duplicate id returns false without changes; a priority already used by a button or
			// separator makes SortedList.Add throw ArgumentException.
			if( !_buttonIds.ContainsKey(id ))
			{
				// set and assign internal structures
				_buttonIds.Add(id, button);
				_buttonPriorities.Add(priority, button);

				// remove transparency only if an image is being stored
				if (image != null)
				{
					// Images.Add returns the new image's position, which becomes the button's
					// ImageIndex; pixels of the transparent color are drawn as transparent.
					imageIndex = _images.Images.Add(image , transparent);
					button.ImageIndex = imageIndex;
				}
				priorityIndex = DetermineIndexFromPriority(priority, _buttonPriorities);
				// The priority is already in the sorted list, so the computed index is the new
				// key's own position, and the button lands between its lower and higher priority
				// neighbours.
				Buttons.Insert(priorityIndex , button);
				// Mono's Insert leaves the button without its tool bar, so it is never laid out or
				// drawn; setting it again through the indexer attaches it.
				Buttons[priorityIndex] = button;
				additionSuccessful = true;
			}

			return additionSuccessful;

		}
		
		public bool AddToolBarButtonSeparator(int priority)
		{
			bool additionSuccessful = false;

			ToolBarButton separator = new ToolBarButton();
			separator.Style = ToolBarButtonStyle.Separator;

			// Separators get no id, so they cannot be found, enabled or removed by id; a priority
			// already in use returns false.
			if( !_buttonPriorities.ContainsKey(priority))
			{
				_buttonPriorities.Add(priority, separator);
				int priorityIndex = DetermineIndexFromPriority(priority, _buttonPriorities);
				Buttons.Insert(priorityIndex , separator);
				Buttons[priorityIndex] = separator;
				additionSuccessful = true;
			}

			return additionSuccessful;
		}

		// This method disables a button specified by the input parameter id.
		// used to determine when the button should be inactive.
		public void DisableToolBarButton(string id)
		{
			// The id must have been added: for an unknown id GetToolBarButton returns null and
			// setting Enabled throws NullReferenceException.
			ToolBarButton button = GetToolBarButton(id);
			button.Enabled = false;
		}


		// This method enables a button specified by the input parameter id.
		// used to determine when the button should be active again.
		public void EnableToolBarButton(string id)
		{
			ToolBarButton button = GetToolBarButton(id);
			button.Enabled = true;
		}


		// This method retrieves a button specified by the input parameter id.
		// used when the buttons need to be operated on.
		// if the button is not in the list it will return a null object.
		public ToolBarButton GetToolBarButton(string id)
		{
			ToolBarButton button = null;
			// A null id makes the sorted list throw ArgumentNullException.
			button = (ToolBarButton)_buttonIds[id];

			return button;
		}


		// This method determines the priority value in the sorted list, and 
		// returns that index so the button can properly positioned.
		private int DetermineIndexFromPriority(int priority , SortedList priorityList)
		{
			int index = 0;
			int counter = 0;
			bool isFound = false;

			// iterate trough key list till we find the prioity is less than 
			// one in the list.  Use that index to position that button in the 
			// toolbar.
			for( counter = 0; counter < priorityList.Count && isFound == false; counter++)
			{
				// Example: with keys 0, 10, 15, 20 after adding 15, the first key above 15 is 20
				// at position 3, so 2 is returned, the position of 15 itself. For the largest key
				// the loop ends at Count, and Count - 1 is returned.
				if( Convert.ToInt32(priorityList.GetKeyList()[counter]) > priority)
				{
					index = counter;
					isFound = true;
				}
			}

			// if not found, set it to max of the priority list.		
			if( isFound == false )
			{
				index = counter;
			}

			// subtract 1 for base 0 counting.
			return index-1;
		}


		// This method removes a button specified by the input parameter id.
		// It returns a Button object reference so that the calling method 
		// can re-use the object and assign it different priority.
		// used when the button is being removed from the toolbar.
		public ToolBarButton RemoveToolBarButton(string id)
		{
			ToolBarButton buttonToRemove = GetToolBarButton(id);
			// Read before removal; -1, a button's default ImageIndex, means there is no image to
			// clean up.
			int imageIndex = buttonToRemove.ImageIndex;
			_buttonIds.Remove(id);
			// The priority entry is found by the button reference, so the caller need not know its
			// priority.
			_buttonPriorities.RemoveAt(_buttonPriorities.IndexOfValue(buttonToRemove));
			Buttons.Remove(buttonToRemove);

			if (imageIndex >= 0)
			{
				// remove the image from the image list registry.
				_images.Images.RemoveAt(imageIndex);

				// iterate through the collection to account for the removed image.
				foreach( ToolBarButton button in this.Buttons )
				{
					// Every button above the removed image moves down by one, matching how the
					// image list closes the gap.
					if(button.ImageIndex > imageIndex )
					{
						button.ImageIndex = button.ImageIndex - 1;
					}
				}
			}

			return buttonToRemove;
		}


		// This method creates a Toolbar button with the input parameters.
		// It can be used for both built in buttons and custom buttons.  
		// It also sets the style to be a push button by default.
		public static ToolBarButton CreateNewToolBarButton(string text , string tooltip)
		{
			ToolBarButton button = new ToolBarButton();
			button.Text = text;
			button.ToolTipText = tooltip;
						
			return button;
		}
	}
}
