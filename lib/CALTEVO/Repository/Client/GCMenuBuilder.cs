using System;
using System.Windows.Forms;
using CALTEVO.Repository.API;
using Infragistics.Win.UltraWinToolbars;
using System.Collections;

namespace CALTEVO.Repository.Client
{
	public class GCMenuBuilder
	{
		private IGCCredentials m_iGCCreds;
		public GCMenuBuilder(IGCCredentials iGCCreds)
		{
			m_iGCCreds = iGCCreds;
		}

		private int PopulateMenuFromTable(IGCMenu iGCMenu, IGCMenu iGCRootMenu, ref Menu.MenuItemCollection trgMenu, EventHandler ehClick, bool bCheckForInstallation)
		{
			GCMenuType	nMenuType;
			try
			{
				if (iGCMenu == null)
				{
					iGCMenu = iGCRootMenu;
					if (iGCMenu == null)	
						return 0;
				}

				foreach (IGCMenu aSubMenu in iGCMenu.SubItems)
				{
					nMenuType = aSubMenu.Type;
					GCDotNetMenuItem tmpMenu = null;
					int newMenuItemID;
					switch (nMenuType)
					{
						case GCMenuType.MenuItem:
							newMenuItemID = trgMenu.Add(new GCDotNetMenuItem(aSubMenu.ID, aSubMenu.DisplayText, ehClick, aSubMenu.CommandTag, aSubMenu.CommandParam1, aSubMenu.UserOrGroupNames, aSubMenu.SystemSupplied));
							tmpMenu = (GCDotNetMenuItem)trgMenu[newMenuItemID];
							break;
						case GCMenuType.MenuSeparator:
							newMenuItemID = trgMenu.Add(new GCDotNetMenuItem(aSubMenu.ID, "-", ehClick, "", "", null, aSubMenu.SystemSupplied));
							tmpMenu = (GCDotNetMenuItem)trgMenu[newMenuItemID];
							break;
						case GCMenuType.MenuBar:
						case GCMenuType.Menu:
							foreach (MenuItem m in trgMenu)
								if (m is GCDotNetMenuItem && m.Text == aSubMenu.DisplayText) 
								{ 
									tmpMenu = (GCDotNetMenuItem)m; 
									break; 
								}
							if (tmpMenu == null)
							{
								newMenuItemID = trgMenu.Add(new GCDotNetMenuItem(aSubMenu.ID, aSubMenu.DisplayText, ehClick, "", "", null, aSubMenu.SystemSupplied));
								tmpMenu = (GCDotNetMenuItem)trgMenu[newMenuItemID];
							}
							Menu.MenuItemCollection x = tmpMenu.MenuItems;
							PopulateMenuFromTable(aSubMenu, null, ref x, ehClick, bCheckForInstallation);
							break;
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return 0;
		}

		public void AppendMenu(ref Menu.MenuItemCollection trgMenuCollection, IGCMenu iGCRootMenu, EventHandler ehClick, bool bCheckForInstallation)
		{
			PopulateMenuFromTable(null, iGCRootMenu, ref trgMenuCollection, ehClick, bCheckForInstallation);
		}

		private int PopulateMenuFromTable(IGCMenu iGCMenu, IGCMenu iGCRootMenu, ref UltraToolbarsManager ToolbarManager, ref UltraToolbar MainMenuBar, ref PopupMenuTool CurrentMenuTool, ToolClickEventHandler ehClick, ref ArrayList menuItemArray, bool bCheckForInstallation)
		{
			try
			{
				CurrentMenuTool.DropDownArrowStyle = DropDownArrowStyle.Segmented;
				if (iGCMenu == null)
				{
					iGCMenu = iGCRootMenu;
					if (iGCMenu == null)	
						return 0;
				}
				bool bIsFirstInGroup = false;

				foreach (IGCMenu aSubMenu in iGCMenu.SubItems)
				{
					switch (aSubMenu.Type)
					{
						case GCMenuType.MenuItem:
							GCInfragisticMenuItem tmpMenu1 = new GCInfragisticMenuItem(aSubMenu.ID, aSubMenu.CommandTag, aSubMenu.CommandParam1, aSubMenu.UserOrGroupNames, aSubMenu.SystemSupplied);
							// the menuItemArray.Add returns the array index
							int nNewToolIndex = menuItemArray.Add(tmpMenu1);	 
							ButtonTool t = new ButtonTool(nNewToolIndex.ToString());
							t.ToolClick  += new ToolClickEventHandler(ehClick);
							t.SharedProps.Caption = aSubMenu.DisplayText;
							ToolbarManager.Tools.Add(t);
							ToolBase tmpTool = CurrentMenuTool.Tools.AddTool(nNewToolIndex.ToString());
							if (bIsFirstInGroup)
							{
								tmpTool.InstanceProps.IsFirstInGroup = true;
								bIsFirstInGroup = false;
							}
							break;
						case GCMenuType.MenuSeparator:
							bIsFirstInGroup = true;
							break;
						case GCMenuType.MenuBar:
						case GCMenuType.Menu:
							bIsFirstInGroup = false;
							PopupMenuTool tmpMenu = null;
							bool bAdded = false;
							ToolsCollection TC = null;
							if (aSubMenu.Type == GCMenuType.MenuBar)
								TC = MainMenuBar.Tools;
							else
								TC = CurrentMenuTool.Tools;
							foreach (ToolBase tb in TC) 
							{
								if (tb is PopupMenuTool)
								{
									PopupMenuTool checkmenu = (PopupMenuTool)tb;
									if (checkmenu.SharedProps.Caption == aSubMenu.DisplayText) 
									{ 
										tmpMenu = checkmenu; 
										break; 
									}
								}
							}
							if (tmpMenu == null)
							{
								tmpMenu1 = new GCInfragisticMenuItem(0, "", "", null, aSubMenu.SystemSupplied);
								nNewToolIndex = menuItemArray.Add(tmpMenu1);	 
								ButtonTool t1 = new ButtonTool(nNewToolIndex.ToString());
								tmpMenu = new PopupMenuTool(nNewToolIndex.ToString());
								tmpMenu.SharedProps.Caption = aSubMenu.DisplayText;
								ToolbarManager.Tools.Add(tmpMenu);
								bAdded = true;
							}
							PopulateMenuFromTable(aSubMenu, null, ref ToolbarManager, ref MainMenuBar, ref tmpMenu, ehClick, ref menuItemArray, bCheckForInstallation);
							if (bAdded)
							{
								if (aSubMenu.Type != GCMenuType.MenuBar)
									CurrentMenuTool.Tools.Add(tmpMenu);
								else
									MainMenuBar.Tools.Add(tmpMenu);
							}
							break;
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return 0;
		}

		public void AppendMenu(ref UltraToolbarsManager ToolbarManager, string toolbarName, IGCMenu iGCRootMenu, ToolClickEventHandler ehClick, ref ArrayList menuItemArray, bool bCheckForInstallation)
		{
			PopupMenuTool tmpMenuTool = new PopupMenuTool("CALTEVOTmpItem");
			UltraToolbar tmpToolbar = ToolbarManager.Toolbars[toolbarName];
			if (iGCRootMenu != null)
			{
				PopulateMenuFromTable(null, iGCRootMenu, ref ToolbarManager, ref tmpToolbar, ref tmpMenuTool, ehClick, ref menuItemArray, bCheckForInstallation);		// populate the toolbar from the Repository
			}
		}
	}
}
