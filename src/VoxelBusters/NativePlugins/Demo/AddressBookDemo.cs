/*
 * Holds the state for an address book demo: sample contacts, their pictures, a scroll view, and
 * row, column and contact-count settings.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

		float m_eachColumnWidth;

		// Sample data
		AddressBookContact[] m_contactsInfo;

		Texture[] m_contactPictures;

		// Display variables
		GUIScrollView m_contactsScrollView;

		float m_eachRowHeight = 150f;

		int m_maxContactsToRender = 50;

		#endregion
	}
}
