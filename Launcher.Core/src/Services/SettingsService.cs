/*
 * Loads, saves and applies per-game settings kept as indented JSON files in a settings directory.
 * For Diablo II it also turns those settings into file swaps in the game directory and per-user
 * registry values. GetSettings picks a view-model type by game and reads its file, writing a
 * default file when none exists. Configure runs the apply steps in a fixed order: RestaurarVideo
 * overwrites d2dx.cfg before BloquearCursor edits it, so the cursor edit lands on the restored
 * copy. Most swaps copy only when file sizes differ, so same-size files with different content are
 * left alone.
 */
using System;
using System.IO;
using Launcher.Share;
using Launcher.Share.ViewModels;
using Newtonsoft.Json;
using Microsoft.Win32;
using Launcher.Share.Interfaces;
using System.Linq;
using Launcher.Share.Extensions;

namespace Launcher.Core.Services
{
	public class SettingsService : ISettingsService
	{
		public SettingsService()
		{
		}

		/// <summary>
		/// Any Games value other than the three named ones falls back to the base
		/// SettingsViewModel.
		/// </summary>
		public SettingsViewModel GetSettings(Games game)
		{
			switch (game)
			{
				case Games.diablo2:
					return GetSettings<Diablo2SettingsViewModel>(game);
				case Games.lineage2:
					return GetSettings<Lineage2SettingsViewModel>(game);
				case Games.@default:
					return GetSettings<LauncherSettingsViewModel>(game);
				default:
					return GetSettings<SettingsViewModel>(game);
			}
		}

		private T GetSettings<T>(Games game)
		{
			// The directory is ensured here so that both the read below and the write in
			// CreateSettings can assume it exists.
			if (!Directory.Exists(PathConstants.DirectoryGameSettings))
			{
				Directory.CreateDirectory(PathConstants.DirectoryGameSettings);
			}

			var settingsFileName = string.Format(PathConstants.FileNameGameSettings, game);
			// This is plain concatenation, so no separator is added between the directory and the
			// file name.
			var pathSettings = PathConstants.DirectoryGameSettings + settingsFileName;

			if (!File.Exists(pathSettings))
			{
				return CreateSettings<T>(game, pathSettings);
			}

			var settings = JsonConvert.DeserializeObject<T>(File.ReadAllText(pathSettings));

			// Content that deserializes to null, such as the JSON text null, is replaced by fresh
			// defaults, and the file on disk is overwritten with them.
			if (settings == null)
			{
				settings = CreateSettings<T>(game, pathSettings);
			}

			return settings;
		}

		private T CreateSettings<T>(Games game, string pathSettings)
		{
			// dynamic lets Diretorio be set without a shared base member. T needs a public
			// parameterless constructor and a writable Diretorio, or this fails at runtime.
			dynamic settings = Activator.CreateInstance(typeof(T));

			settings.Diretorio = PathConstants.GetDirectoryGame(game);

			var json = JsonConvert.SerializeObject(settings, Formatting.Indented);

			File.WriteAllText(pathSettings, json);

			return (T)settings;
		}

		public void SetSettings<T>(Games game, T model)
		{
			if (!Directory.Exists(PathConstants.DirectoryGameSettings))
			{
				Directory.CreateDirectory(PathConstants.DirectoryGameSettings);
			}

			var fileSettingsName = string.Format(PathConstants.FileNameGameSettings, game);
			var pathSettings = PathConstants.DirectoryGameSettings + fileSettingsName;

			dynamic settings = model;

			// Diretorio is always reset before saving, so any directory the caller put in the
			// model is replaced, both in the file and on the caller's object.
			settings.Diretorio = PathConstants.GetDirectoryGame(game);

			var json = JsonConvert.SerializeObject(settings, Formatting.Indented);

			File.WriteAllText(pathSettings, json);
		}

		public void Configure(Diablo2SettingsViewModel settings)
		{
			Patch(settings);

			UpdateRealm(settings);

			MelhoresGraficos(settings);

			AjusteAudio(settings);

			Maphack(settings);

			Linguagem(settings);

			CompatibilidadeXP(settings);

			RestaurarVideo(settings);

			BloquearCursor(settings);
		}


		public void UpdateRealm(Diablo2SettingsViewModel settings)
		{
			using var keyDiablo2Register = Registry.CurrentUser.OpenSubKey($"Software\\Blizzard Entertainment\\Diablo II", true);

			if (keyDiablo2Register != null)
			{
				var lastPatch = keyDiablo2Register.GetValue("Preferred Realm");

				// Nothing is written when the key or the Preferred Realm value is missing; the
				// value is only changed when it already exists and differs.
				if (lastPatch != null && lastPatch.ToString() != settings.Patch)
				{
					keyDiablo2Register.SetValue("Preferred Realm", settings.Patch);
				}
			}
		}

		public void Patch(Diablo2SettingsViewModel settings)
		{
			var pathGame = settings.Diretorio;
			// Patch files come from <Diretorio>/patch/<Patch>/<Versao>. Each one is copied onto
			// the game file with the same name only when the two sizes differ.
			var pathPatch = Path.Combine(settings.Diretorio, "patch", settings.Patch, settings.Versao);

			if (!Directory.Exists(pathPatch)) return;

			var filesPatch = new DirectoryInfo(pathPatch).EnumerateFiles();

			foreach (var file in filesPatch)
			{
				// Concatenation with no separator, so Diretorio must already end with one for the
				// target to land inside the game folder.
				var filePathGame = pathGame + file.Name;

				if (File.Exists(file.FullName) && file.FullName.GetFileSize() != filePathGame.GetFileSize())
				{
					File.Copy(file.FullName, filePathGame, true);
				}
			}
		}

		public void MelhoresGraficos(Diablo2SettingsViewModel settings)
		{
			var pathGame = settings.Diretorio;
			var fileGlideA = pathGame + "glide3x_a.dll";
			var fileGlideS = pathGame + "glide3x_s.dll";
			var fileGlide = pathGame + "glide3x.dll";

			if (settings.MelhoresGraficos)
			{
				if (File.Exists(fileGlideA) && fileGlideA.GetFileSize() != fileGlide.GetFileSize())
				{
					File.Copy(fileGlideA, fileGlide, true);
				}
			}
			else
			{
				if (File.Exists(fileGlideS) && fileGlideS.GetFileSize() != fileGlide.GetFileSize())
				{
					File.Copy(fileGlideS, fileGlide, true);
				}
			}
		}

		public void AjusteAudio(Diablo2SettingsViewModel settings)
		{
			var pathGame = settings.Diretorio;
			var fileDSound_ = pathGame + "_dsound.dll";
			var fileDSound = pathGame + "dsound.dll";

			if (settings.AjusteAudio)
			{
				// Unlike the other swaps there is no size check: an existing dsound.dll is kept as
				// it is. Turning the option off deletes it, while _dsound.dll stays as the source.
				if (File.Exists(fileDSound_) && !File.Exists(fileDSound))
				{
					File.Copy(fileDSound_, fileDSound, true);
				}
			}
			else if (File.Exists(fileDSound))
			{
				File.Delete(fileDSound);
			}
		}

		public void Maphack(Diablo2SettingsViewModel settings)
		{
			var pathGame = settings.Diretorio;
			var fileMaphack_ = pathGame + "_maphack.dll";
			var fileMaphack = pathGame + "maphack.dll";
			var fileConfigModo = pathGame + $"maphack_{settings.ModoMaphack}.cfg";
			var fileConfig = pathGame + "maphack.cfg";

			if (settings.Maphack)
			{
				if (File.Exists(fileMaphack_) && fileMaphack_.GetFileSize() != fileMaphack.GetFileSize())
				{
					File.Copy(fileMaphack_, fileMaphack, true);
				}

				// In personalizado mode the preset is not copied, so a hand-edited maphack.cfg
				// survives. Otherwise the preset name comes from the enum value's name, as
				// maphack_<mode>.cfg.
				if (settings.ModoMaphack != ModoMaphack.personalizado && File.Exists(fileConfigModo) && fileConfigModo.GetFileSize() != fileConfig.GetFileSize())
				{
					File.Copy(fileConfigModo, fileConfig, true);
				}
			}
			else if (File.Exists(fileMaphack))
			{
				File.Delete(fileMaphack);
			}
		}

		public void Linguagem(Diablo2SettingsViewModel settings)
		{
			var pathGame = settings.Diretorio;

			var fileBaseModPT = pathGame + "BaseMod_pt.mpq";
			var fileBaseModEN = pathGame + "BaseMod_en.mpq";
			var fileBaseModES = pathGame + "BaseMod_es.mpq";
			var fileBaseMod = pathGame + "BaseMod.mpq";

			var fileSGDPT = pathGame + "SGD2FreeRes_pt.mpq";
			var fileSGDEN = pathGame + "SGD2FreeRes_en.mpq";
			var fileSGDES = pathGame + "SGD2FreeRes_es.mpq";
			var fileSGD = pathGame + "SGD2FreeRes.mpq";

			// The Portuguese files are copied in first whenever the base files are missing. An
			// Idioma matching no case below leaves those files or the existing ones in place.
			if (!File.Exists(fileBaseMod) && File.Exists(fileBaseModPT))
				File.Copy(fileBaseModPT, fileBaseMod, true);

			if (!File.Exists(fileSGD) && File.Exists(fileSGDPT))
				File.Copy(fileSGDPT, fileSGD, true);

			switch (settings.Idioma)
			{
				case "Português":
					if (File.Exists(fileBaseModPT) && fileBaseModPT.GetFileSize() != fileBaseMod.GetFileSize())
						File.Copy(fileBaseModPT, fileBaseMod, true);

					if (File.Exists(fileSGDPT) && fileSGDPT.GetFileSize() != fileSGD.GetFileSize())
						File.Copy(fileSGDPT, fileSGD, true);
					break;
				case "English":
					if (File.Exists(fileBaseModEN) && fileBaseModEN.GetFileSize() != fileBaseMod.GetFileSize())
						File.Copy(fileBaseModEN, fileBaseMod, true);

					if (File.Exists(fileSGDEN) && fileSGDEN.GetFileSize() != fileSGD.GetFileSize())
						File.Copy(fileSGDEN, fileSGD, true);

					break;
				case "Spanish":
					if (File.Exists(fileBaseModES) && fileBaseModES.GetFileSize() != fileBaseMod.GetFileSize())
						File.Copy(fileBaseModES, fileBaseMod, true);

					if (File.Exists(fileSGDES) && fileSGDES.GetFileSize() != fileSGD.GetFileSize())
						File.Copy(fileSGDES, fileSGD, true);

					break;
			}
		}

		public void CompatibilidadeXP(Diablo2SettingsViewModel settings)
		{
			// CreateSubKey opens the Layers key, or creates it if absent. The value name is the
			// full path to Game.exe. RUNASADMIN is set in both branches; WINXPSP3 is added only
			// when CompatibilidadeXP is on.
			using var keyRegister = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Layers", true);
			var pathGame = settings.Diretorio + "Game.exe";

			if (settings.CompatibilidadeXP)
			{
				keyRegister.SetValue(pathGame, "RUNASADMIN WINXPSP3", RegistryValueKind.String);
			}
			else
			{
				keyRegister.SetValue(pathGame, "RUNASADMIN", RegistryValueKind.String);
			}
		}

		public void RestaurarVideo(Diablo2SettingsViewModel settings)
		{
			var pathGame = settings.Diretorio;
			var file_D2D = pathGame + "_d2dx.cfg";
			var fileD2D = pathGame + "d2dx.cfg";

			// The copy is unconditional, with no size check, so every Configure call resets
			// d2dx.cfg to its template.
			if (File.Exists(file_D2D))
			{
				File.Copy(file_D2D, fileD2D, true);
			}
		}

		public void BloquearCursor(Diablo2SettingsViewModel settings)
		{
			var pathFileD2D = settings.Diretorio + "d2dx.cfg";

			if (File.Exists(pathFileD2D))
			{
				var lines = File.ReadAllLines(pathFileD2D);

				// noclipcursor is set to the inverse of BloquearCursor, and ToLower turns
				// "True"/"False" into "true"/"false". For example, BloquearCursor true gives
				// noclipcursor=false. Both Replace calls write the same target, so running them in
				// sequence is harmless, and lines without either literal are left unchanged.
				lines = lines.Select(x =>
				{
					if (x.Contains("noclipcursor="))
					{
						x = x.Replace("noclipcursor=true", $"noclipcursor={!settings.BloquearCursor}".ToLower());
						x = x.Replace("noclipcursor=false", $"noclipcursor={!settings.BloquearCursor}".ToLower());
					}

					return x;
				}).ToArray();

				File.WriteAllLines(pathFileD2D, lines);
			}
		}
	}
}
