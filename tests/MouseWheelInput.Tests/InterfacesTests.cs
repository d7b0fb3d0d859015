using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using MouseWheelInput.Interfaces;
using Xunit;

namespace MouseWheelInput.Tests
{
	public class InterfacesTests
	{
		private readonly DirectoryInfo dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));

		private string ConfigFile(string name, string xml)
		{
			string file = Path.Combine(dir.FullName, name);
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + xml);
			return file;
		}

		[Fact]
		public void AddAppConfigTranslatesResolvesAndAddsByIndex()
		{
			string file = ConfigFile("player.xml", "<AppConfig><Name>Player</Name><Image>player.png</Image>"
				+ "<AppPath executable=\"%Personal%\\player.exe\" workingDirectory=\"%NoSuchFolder%\\x\" />"
				+ "<Menu><MenuItem id=\"1\" caption=\"Play\" image=\"C:\\icons\\play.png\" backgroundImage=\"back.png\" /></Menu>"
				+ "<Index>5</Index></AppConfig>");
			SortedList appConfigs = new SortedList();
			Hashtable translator = new Hashtable();
			translator["player"] = "Spieler";
			translator["play"] = "Abspielen";

			AppConfig appConfig;
			using (ModalCloser closer = new ModalCloser())
			{
				appConfig = AppConfigTools.AddAppConfig(file, dir, ref appConfigs, translator);
				Assert.Single(closer.Closed);
			}

			string configPath = dir.FullName + @"\";
			Assert.Equal(configPath, appConfig.ConfigPath);
			Assert.Equal("Spieler", appConfig.Name);
			Assert.Equal("Abspielen", appConfig.Menu[0].Caption);
			Assert.Equal(configPath + "player.png", appConfig.Symbol.FileName);
			Assert.Equal(configPath + "back.png", appConfig.Menu[0].BackImage.FileName);
			Assert.Equal(@"C:\icons\play.png", appConfig.Menu[0].Symbol.FileName);
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\player.exe", appConfig.AppPath.ExePath);
			Assert.Equal(@"%NoSuchFolder%\x", appConfig.AppPath.WorkingDirectory);
			Assert.Same(appConfig, appConfigs["10005"]);
		}

		[Fact]
		public void AddAppConfigKeysByNameAndLeavesDisabledOut()
		{
			SortedList appConfigs = new SortedList();
			AppConfig named = AppConfigTools.AddAppConfig(ConfigFile("named.xml",
				"<AppConfig><Name>Named</Name><Menu /></AppConfig>"), dir, ref appConfigs, new Hashtable());
			AppConfig disabled = AppConfigTools.AddAppConfig(ConfigFile("disabled.xml",
				"<AppConfig><Name>Disabled</Name><Menu /><Enabled>false</Enabled></AppConfig>"), dir, ref appConfigs, new Hashtable());

			Assert.NotNull(disabled);
			Assert.Single(appConfigs);
			Assert.Same(named, appConfigs["Named"]);
		}

		[Fact]
		public void LoadAppConfigGivesNullForMissingOrMalformedFile()
		{
			Assert.Null(AppConfigTools.LoadAppConfig(Path.Combine(dir.FullName, "missing.xml")));
			Assert.Null(AppConfigTools.LoadAppConfig(ConfigFile("bad.xml", "<AppConfig><Name>")));
		}

		[Fact]
		public void SaveThenLoadKeepsWhatTheXmlCarries()
		{
			AppConfig appConfig = new AppConfig();
			appConfig.Name = "Player";
			appConfig.Image = "player.png";
			appConfig.AppPath = new AppPathSetting();
			appConfig.AppPath.ExePath = "player.exe";
			appConfig.AppPath.Arguments = "$param$";
			appConfig.Menu = new AppMenuItem[] { new AppMenuItem(3, AppItemAction.SendKey, "back.png", "play.png", "Play", "player", "Player") };
			appConfig.Menu[0].Param = " ";
			appConfig.Index = 2;
			appConfig.Id = 4;
			appConfig.Enabled = false;
			appConfig.Special = SpecialFunction.Tasklist;
			appConfig.LastSelectedItem = 1;
			string file = Path.Combine(dir.FullName, "saved.xml");

			AppConfigTools.SaveAppConfig(file, appConfig);
			AppConfig loaded = AppConfigTools.LoadAppConfig(file);

			Assert.Equal("Player", loaded.Name);
			Assert.Equal("player.png", loaded.Image);
			Assert.Equal("player.exe", loaded.AppPath.ExePath);
			Assert.Equal("$param$", loaded.AppPath.Arguments);
			Assert.Equal("Play  [id=3]", loaded.Menu[0].ToString());
			Assert.Equal(AppItemAction.SendKey, loaded.Menu[0].Action);
			Assert.Equal(" ", loaded.Menu[0].Param);
			Assert.Equal("back.png", loaded.Menu[0].BackgroundImage);
			Assert.Equal("play.png", loaded.Menu[0].Image);
			Assert.Equal("player", loaded.Menu[0].ProcessName);
			Assert.Equal("Player", loaded.Menu[0].WindowCaption);
			Assert.Equal(2, loaded.Index);
			Assert.Equal(4, loaded.Id);
			Assert.False(loaded.Enabled);
			Assert.Equal(SpecialFunction.Tasklist, loaded.Special);
			Assert.Equal(-1, loaded.LastSelectedItem);

			Assert.Throws<DirectoryNotFoundException>(() =>
				AppConfigTools.SaveAppConfig(Path.Combine(dir.FullName, "missing", "saved.xml"), appConfig));
		}

		[Fact]
		public void CustomActionClonesAndDescribesItself()
		{
			CustomAction action = new CustomAction();
			Assert.Equal("None", action.ToString());
			action.Action = WheelItemAction.SendKey;
			action.Param = "{UP}";
			action.ProcessName = "player";
			action.WindowCaption = "Player";

			CustomAction clone = (CustomAction)action.Clone();
			action.Param = "{DOWN}";
			Assert.Equal("SendKey; {UP}; player; Player", clone.ToString());
		}

		[Fact]
		public void BitmapEditorKeepsTheValueWhenTheDialogIsCanceled()
		{
			zBitmap value = new zBitmap("player.png");
			object edited;
			using (ModalCloser closer = new ModalCloser())
			{
				edited = new BitmapEditor().EditValue(new Context(), new System.ComponentModel.Design.ServiceContainer(), value);
				Assert.Single(closer.Closed);
			}
			Assert.Same(value, edited);
		}

		/// <summary>
		/// A property grid's context for an edit: only Instance is read.
		/// </summary>
		private class Context : ITypeDescriptorContext
		{
			public object Instance { get { return new AppConfig(); } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public object GetService(Type serviceType) { return null; }
		}
	}
}
