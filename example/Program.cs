// The host's part, in one short example: it merges the host's strings, sets the current device,
// opens a window with the named elements that the screen looks for, builds the screen and calls
// InitializePlugin once the application runs, as the configurator does when it loads the plug-in.
using System;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.AvaT1Refresh.UI;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.DynamicTabMenu;
using Ixtelin.Synapse3.ViewModel;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application app = new Application();
        app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Ixtelin.Synapse3.HostStubs;component/Strings.xaml") });
        DeviceInfo mouse = new DeviceInfo { Handle = 1, Name = "AvaT1 Refresh", Product_ID = 0x0091, Edition_ID = 1 };
        ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = mouse;
        ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Add(mouse);

        Window window = new Window { Title = "Configurator", Width = 1100, Height = 760 };
        NameScope.SetNameScope(window, new NameScope());
        TabMenu menu = new TabMenu { Name = "MainTabMenu", DataContext = new TabMenuVM() };
        window.RegisterName(menu.Name, menu);
        Grid bottomProductCover = new Grid { Name = "bottomProductCover", Margin = new Thickness(0, 0, 0, 40) };
        MainControl screen = new MainControl(new Unity.UnityContainer());
        bottomProductCover.Children.Add(screen);
        DockPanel.SetDock(menu, Dock.Top);
        window.Content = new DockPanel { Children = { menu, bottomProductCover } };

        // The configurator loads the plug-in while its application runs, on the UI thread.
        app.Startup += (sender, e) => screen.InitializePlugin();
        app.Run(window);
    }
}
