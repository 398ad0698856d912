/*
 * Builds Realm queries for scene, gateway, home-menu and settings screens, mostly as IQueryable
 * results filtered by category codes and ordered by Idsf, OrderParameter or HomeCategory. Category
 * filters are built as expression trees. A starting predicate, often one that matches nothing, is
 * widened with Or once per condition, so each query gets a single Where. GetPersonalizzaSettings
 * is the largest path: it weighs plant type, user role, gateway configuration and stored
 * permissions, and hands each entry of ItemsCategories to SetOptionsItem. That pass also stores
 * the Philips Hue and HomeKit flags that GetThirdPartyIntegration reads later, so the two calls
 * share static state and their order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using ByMeLib.Models;
using Realms;
using Xamarin.Forms;

namespace ByMeLib.Database
{
  public static partial class Queries
  {
    /// <summary>
    /// Picks the command categories for a system-function type string and returns the matching
    /// commands sorted by OrderParameter. A type with no case keeps the match-nothing predicate, so
    /// the result is an empty query rather than every command.
    /// </summary>
    public static IQueryable<CommandItemModel> GetCommandsBySFType(Realm realm, string sfType)
    {
      Expression<Func<CommandItemModel, bool>> expressionCommands = _ => false;

      switch (sfType)
      {
        case "SF_Light":
          expressionCommands = c => c.CommandCategory == (int)Constants.Category.Cmdzb;
          break;
        case "SF_Shutter":
          expressionCommands = c => c.CommandCategory == (int)Constants.Category.Comu481 || c.CommandCategory == (int)Constants.Category.Comuttcbtn;
          break;
        case "SF_Tvcc":
          expressionCommands = c => c.CommandCategory == (int)Constants.Category.Cmdoperatortvcc;
          break;
        case "SF_Clima":
          expressionCommands = c => c.CommandCategory == (int)Constants.Category.Cmdctr || c.CommandCategory == (int)Constants.Category.Cmdctrh;
          break;
        // SF_Plate and SF_Intercom share one branch. On an MTS device the match-nothing start is
        // replaced by Cmdinst before the three Or terms are added. On other devices those terms
        // widen the false predicate, so Cmdinst is left out.
        case "SF_Plate":
        case "SF_Intercom":
          if (DeviceTypeExtension.IsMts(Constants.UIMeasure.DeviceType))
          {
            expressionCommands = c => c.CommandCategory == (int)Constants.Category.Cmdinst;
          }
          expressionCommands = expressionCommands.Or(c => c.CommandCategory == (int)Constants.Category.Cmdist);
          expressionCommands = expressionCommands.Or(c => c.CommandCategory == (int)Constants.Category.Cmdone);
          expressionCommands = expressionCommands.Or(c => c.CommandCategory == (int)Constants.Category.Cmdtwo);
          break;
        case "SF_LogicProgram":
          expressionCommands = c => c.CommandCategory == (int)Constants.Category.CmdlogInt || c.CommandCategory == (int)Constants.Category.CmdlogRef;
          break;
      }

      var commands = realm.All<CommandItemModel>();
      return commands?.Where(expressionCommands).OrderBy(c => c.OrderParameter);
    }

    /// <summary>
    /// Sorts by Idsf in either direction. Passing false gives descending order, for example Idsf 3,
    /// 2, 1 instead of 1, 2, 3.
    /// </summary>
    public static IQueryable<SceneryData> GetSceneries(this Realm realm, bool orderByAscending = true)
    {
      return !orderByAscending ? GetAllSceneryData(realm).OrderByDescending(s => s.Idsf) : GetAllSceneryData(realm).OrderBy(s => s.Idsf);
    }

    public static IQueryable<SceneryData> GetSceneriesByIdAmbient(this Realm r, int idAmbient)
    {
      return r.All<SceneryData>().Where(s => s.IdAmbient == idAmbient).OrderBy(s => s.Idsf);
    }

    /// <summary>
    /// Unlike the ambient lookup, this result has no ordering, so callers get Realm's own order.
    /// </summary>
    public static IQueryable<SceneryData> GetSceneriesByGateway(Realm r, string gatewayId)
    {
      return r.All<SceneryData>().Where(s => s.UuidGateway == gatewayId);
    }

    /// <summary>
    /// Keeps only the plain activator subtype. The Sai, Seldatix2 and videoentry subtypes each have
    /// their own query below.
    /// </summary>
    public static IQueryable<SceneActivatorData> GetSceneActivators(Realm r)
    {
      return GetAllSceneActivatorData(r).Where(s => s.Sstype == "SS_SceneActivator_Activator").OrderBy(s => s.Idsf);
    }

    public static IQueryable<SceneActivatorData> GetSceneActivatorByGateway(this Realm r, string gatewayId)
    {
      return GetAllSceneActivatorData(r).Where(s => s.UuidGateway == gatewayId);
    }

    public static IQueryable<SceneActivatorData> GetSaiSceneActivators(Realm r)
    {
      var sceneActivators = GetAllSceneActivatorData(r).Where(s => (s.Sstype == "SS_SceneActivator_Sai" || s.Sstype == "SS_SceneActivator_Seldatix2"));
      return sceneActivators?.OrderBy(s => s.Idsf);
    }

    public static IQueryable<SceneActivatorData> GetVideoentryphoneActivators(Realm r)
    {
      var sceneActivators = GetAllSceneActivatorData(r).Where(s => (s.Sstype == "SS_SceneActivator_Videoentry"));
      return sceneActivators?.OrderBy(s => s.Idsf);
    }

    public static IQueryable<GwxConnectionModel> GetGwxConnectionModels(Realm r)
    {
      return r.All<GwxConnectionModel>();
    }

    /// <summary>
    /// Narrows the gateway connections to the plant whose uid DataManager holds as the main plant,
    /// through the overload that filters on PlantUid.
    /// </summary>
    public static IQueryable<GwxConnectionModel> GetMainPlantGwxConnectionModels(this Realm r)
    {
      return GetGwxConnectionModels(r, DataManager.Instance.MainPlantUid);
    }

    public static IQueryable<GwxConnectionModel> GetGwxConnectionModels(Realm r, string plantUid)
    {
      return GetGwxConnectionModels(r).Where(gwx => gwx.PlantUid == plantUid);
    }

    public static IQueryable<GwxConnectionModel> GetByAlarmGwxConnectionModels(this Realm r)
    {
      // Only SELDATIX and SELDATIX2 models of the main plant count as alarm gateways.
      return GetMainPlantGwxConnectionModels(r).Where(g => g.Model == "SELDATIX" || g.Model == "SELDATIX2");
    }

    public static IQueryable<DeviceInfoData> GetDeviceInfo(this Realm r)
    {
      return r.All<DeviceInfoData>();
    }

    /// <summary>
    /// Right-side home items are not sorted, while the left-side lists below are sorted by their
    /// category value.
    /// </summary>
    public static IQueryable<HomeItem> GetHomeRightItems(Realm r)
    {
      return GetAllHomeItem(r).Where(i => i.HomeCategory == (int)Constants.Category.Menas);
    }

    public static IQueryable<HomeItem> GetHomeLeftItems(Realm r)
    {
      return GetAllHomeItem(r).Where(i => i.HomeCategory == (int)Constants.Category.Main ||
                                              i.HomeCategory == (int)Constants.Category.Iothome ||
                                              i.HomeCategory == (int)Constants.Category.Iotsettings).OrderBy(i => i.HomeCategory);
    }

    public static IQueryable<HomeItem> GetIotHomeLeftItems(Realm r)
    {
      return GetAllHomeItem(r).Where(i => i.HomeCategory == (int)Constants.Category.Main || i.HomeCategory == (int)Constants.Category.Iotsettings).OrderBy(i => i.HomeCategory);
    }

    /// <summary>
    /// Returns the settings entries shown on the personalization screen. It starts from a predicate
    /// that matches nothing and ORs in one category for each condition that holds, so a user who
    /// passes no check gets an empty list.
    /// </summary>
    public static IQueryable<SettingItemModel> GetPersonalizzaSettings(this Realm r, bool isMts)
    {
      Expression<Func<SettingItemModel, bool>> expression = _ => false;

      if (ShowGeneralOptions(isMts))
      {
        // On IoT plants, GeneralOptions is offered only when a P495 gateway is configured.
        // InfoDevice, added below, covers the opposite case, so the two are never offered together.
        if (!ByMeLibUtils.IsPlantIoT() || ByMeLibUtils.IsP495GwsConfigured())
        {
          expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.GeneralOptions);
        }
      }

      if (ByMeLibUtils.IsPlantIoT() && !ByMeLibUtils.IsP495GwsConfigured())
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.InfoDevice);
      }

      // MTS devices get app management and notification options. Otherwise, user and permission
      // management needs plant admin rights, and Abilitazioni also needs a non-IoT plant.
      if (isMts)
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.ManageApps);
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.NotificationOptions);
      }
      else
      {
        if (DataManager.Instance.IsCurrentUserAdminOfCurrentPlant)
        {
          expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.GestioneUtentiEPermessi);
        }

        if (DataManager.Instance.IsCurrentUserAdminOfCurrentPlant && !ByMeLibUtils.IsPlantIoT())
        {
          expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.Abilitazioni);
        }
      }

      if (IsVg2FConfigured())
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.VideoentryphoneOptions);
      }

      if (ByMeLibUtils.IsOnlyP378GwsConnected())
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.CameraOptions);
      }

      // Alarm options look only at whether alarm elements exist. The flag argument is always
      // passed as true here, unlike the per-category checks further down.
      if (HasElements[Constants.ItemsCategory.AlarmOptions].Invoke(r, true))
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.AlarmOptions);
      }

      // On a non-IoT plant with no AG configured, the method returns here. AmbientOptions and the
      // per-category permission pass are then skipped. IoT plants always go on, but they never get
      // AmbientOptions.
      if (!IsAgConfigured() && !ByMeLibUtils.IsPlantIoT())
      {
        return r.All<SettingItemModel>().Where(expression).OrderBy(s => s.OrderParameter);
      }

      if (!ByMeLibUtils.IsPlantIoT())
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.AmbientOptions);
      }

      // Both flags are worked out once and then reused for every category in the loop.
      var (permissionsNotSupportedAndIsMtsOrAdmin, isMtsOrOnlyP378AgConnected) = GetCustomConditions(r, isMts);
      // Only the permission list is used; the out value is thrown away.
      var storedPermissions = ByMeLibUtils.GetPermissions(out _);

      foreach (var category in ItemsCategories)
      {
        expression = SetOptionsItem(r, permissionsNotSupportedAndIsMtsOrAdmin, isMtsOrOnlyP378AgConnected, storedPermissions, category, expression);
      }

      return r.All<SettingItemModel>().Where(expression).OrderBy(s => s.OrderParameter);
    }

    /// <summary>
    /// Decides whether one category joins the personalization list and returns the expression,
    /// widened or unchanged. Most categories need elements to exist and then either the permission
    /// bypass or every required permission. Energy and sensor categories must also pass their own
    /// data checks first.
    /// </summary>
    private static Expression<Func<SettingItemModel, bool>> SetOptionsItem(Realm r, bool permissionsNotSupportedAndIsMtsOrAdmin, bool isMtsOrOnlyP378AgConnected, List<string> storedPermissions, Constants.ItemsCategory category, Expression<Func<SettingItemModel, bool>> expression)
    {
      var hasOption = false;
      switch (category)
      {
        case Constants.ItemsCategory.EnergyOptions:
          hasOption = CheckEnergyStatesAndCommands(r) && ShowSpecificOption(permissionsNotSupportedAndIsMtsOrAdmin, PermissionsForCategory[category], storedPermissions, HasElements[category].Invoke(r, isMtsOrOnlyP378AgConnected));
          break;
        case Constants.ItemsCategory.SensoriOptions:
          hasOption = CheckSensorData(r) && ShowSpecificOption(permissionsNotSupportedAndIsMtsOrAdmin, PermissionsForCategory[category], storedPermissions, HasElements[category].Invoke(r, isMtsOrOnlyP378AgConnected));
          break;
        case Constants.ItemsCategory.ThirdPartyIntegration:
          // This case also stores the Philips Hue and HomeKit flags in static fields for
          // GetThirdPartyIntegration. HomeKit depends only on element presence, with no permission
          // check, and an admin sees the entry even when both flags are false.
          _showPhilipsHue = ShowSpecificOption(permissionsNotSupportedAndIsMtsOrAdmin, PermissionsForCategory[Constants.ItemsCategory.PhilipsHue], storedPermissions, HasElements[Constants.ItemsCategory.PhilipsHue].Invoke(r, isMtsOrOnlyP378AgConnected));
          _showHomeKit = HasElements[Constants.ItemsCategory.HomeKit].Invoke(r, isMtsOrOnlyP378AgConnected);
          var isAdmin = IsAdmin();
          hasOption = _showPhilipsHue || _showHomeKit || isAdmin;
          break;
        case Constants.ItemsCategory.SceneryOptions:
          // Scenery options pass "not an IoT plant" as the element-check flag instead of the MTS /
          // P378 flag that the other categories use.
          hasOption = ShowSpecificOption(permissionsNotSupportedAndIsMtsOrAdmin, PermissionsForCategory[category], storedPermissions, HasElements[category].Invoke(r, !ByMeLibUtils.IsPlantIoT()));
          break;
        default:
          hasOption = ShowSpecificOption(permissionsNotSupportedAndIsMtsOrAdmin, PermissionsForCategory[category], storedPermissions, HasElements[category].Invoke(r, isMtsOrOnlyP378AgConnected));
          break;
      }

      if (hasOption)
      {
        expression = expression.Or(s => s.SettingCategory == (int)category);
      }

      return expression;
    }

    /// <summary>
    /// Returns two flags. The first is true only when the AG cannot enforce permissions and the
    /// user is MTS or not a plain user. The second is true for MTS devices or when only a P378 AG
    /// is connected.
    /// </summary>
    private static (bool PermissionsNotSupportedAndIsMtsOrAdmin, bool IsMtsOrOnlyP378AgConnected) GetCustomConditions(Realm r, bool isMts)
    {
      var permissionsNotSupported = PermissionsAreNotSupported(r);
      var isMtsOrAdmin = IsMtsOrAdmin(isMts);

      var permissionsNotSupportedAndIsMtsOrAdmin = permissionsNotSupported && isMtsOrAdmin;
      var isMtsOrOnlyP378AgConnected = isMts || ByMeLibUtils.IsOnlyP378AgConnected();

      return (permissionsNotSupportedAndIsMtsOrAdmin, isMtsOrOnlyP378AgConnected);
    }

    private static bool CheckSensorData(Realm r)
    {
      // ToList loads the sensors into memory so the block lambda runs as ordinary code instead of
      // going to the Realm query provider. It is true when at least one sensor is valid for the
      // personalization category.
      return GetSensors(r).ToList().Any(x =>
      {
        var sensorData = new SFUtils.SensorData(x);
        return sensorData.IsValid(Constants.ItemsCategory.Personalizza);
      });
    }

    /// <summary>
    /// Requires every electricity system function to have at least two threshold or priority states
    /// and at least two matching commands. The first one that falls short stops the loop with
    /// false. With no electricity functions, the result stays true.
    /// </summary>
    private static bool CheckEnergyStatesAndCommands(Realm r)
    {
      var electricitySf = GetElectricitySystemFunctions(r);
      var response = true;

      foreach (var elc in electricitySf)
      {
        var states = elc.States.Where(s => s.Sfetype == "SFE_State_GlobalThreshold" ||
                                           s.Sfetype == "SFE_State_LoadsPriority");
        var commands = elc.Commands.Where(s => s.Sfetype == "SFE_Cmd_GlobalThreshold" ||
                                               s.Sfetype == "SFE_Cmd_LoadsPriority");

        if (states.Count() >= 2 && commands.Count() >= 2) continue;

        response = false;
        break;
      }

      return response;
    }

    /// <summary>
    /// Uses the first gateway whose server tag starts with "AG". Permissions count as unsupported
    /// when the AG protocol version is below 2.1 or that gateway's software is not at least 1.4.
    /// For example, protocol 2.0 gives true whatever the software version.
    /// </summary>
    private static bool PermissionsAreNotSupported(Realm r)
    {
      var listGateways = GetGateways(r)?.ToList();
      var firstAg = listGateways?.FirstOrDefault(g => g?.Serverinfo?.Servertag?.StartsWith("AG") == true);
      var supportedVersion = ByMeLibUtils.IsVersionHigherOrEqualThan("1.4", firstAg?.Serverinfo?.Softwareversion);
      return ByMeLibUtils.GetAGProtocolVersion() < 2.1 || !supportedVersion;
    }

    /// <summary>
    /// Only a current user whose type is exactly "User" is excluded. When there is no current user,
    /// the comparison is false, so the method returns true.
    /// </summary>
    private static bool IsMtsOrAdmin(bool isMts)
    {
      var isUser = UserManager.UserManager.Instance?.CurrentUser?.UserType == "User";
      return isMts || !isUser;
    }

    private static bool IsAdmin()
    {
      return DataManager.Instance.IsCurrentUserAdminOfCurrentPlant;
    }

    private static bool ShowGeneralOptions(bool isMts)
    {
      return UserManager.UserManager.Instance.CurrentUser != null || isMts;
    }

    /// <summary>
    /// Missing elements always hide the option. When elements exist, the permission bypass or a
    /// full permission match is enough.
    /// </summary>
    private static bool ShowSpecificOption(bool permissionsNotSupportedAndIsMtsOrAdmin, List<string> categories, List<string> permissions, bool hasElements)
    {
      if (!hasElements)
      {
        return false;
      }

      return permissionsNotSupportedAndIsMtsOrAdmin || CheckPermissions(categories, permissions);
    }

    /// <summary>
    /// Every required permission must be in the stored list. For example, required {a, b} with
    /// stored {a} gives false. A null required list counts as empty and gives true. A null stored
    /// list with any requirement gives false.
    /// </summary>
    private static bool CheckPermissions(List<string> categories, List<string> permissions)
    {
      foreach (var category in categories ?? Enumerable.Empty<string>())
      {
        if (permissions?.Contains(category) != true)
        {
          return false;
        }
      }

      return true;
    }

    public static IQueryable<SettingItemModel> GetGeneralOptions(Realm r, bool isMts)
    {
      // General options always include InfoDevice, and the other categories depend on MTS or
      // admin status.
      Expression<Func<SettingItemModel, bool>> expression = s => s.SettingCategory == (int)Constants.ItemsCategory.InfoDevice;

      if (isMts)
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.NetOptions);
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.LocalSettings);
        // ManageWebView is added only when the named external application is installed on the
        // device.
        if (DependencyService.Get<IApplicationLauncher>().ApplicationAvailable("com.melveto.bymewebview"))
        {
          expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.ManageWebView);
        }

        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.ChangeDefaultLauncher);
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.Display);
      }
      else if (DataManager.Instance.IsCurrentUserAdminOfCurrentPlant)
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.LocalSettings);
      }

      // The order in which the terms were ORed has no effect on what the user sees, because
      // results are sorted by OrderParameter.
      return GetAllSettingItemModel(r).Where(expression).OrderBy(s => s.OrderParameter);
    }

    /// <summary>
    /// Reads the flags set during the personalization pass, so it reflects the last time that pass
    /// evaluated ThirdPartyIntegration. With neither flag set, the starting -1 predicate is kept.
    /// </summary>
    public static IQueryable<SettingItemModel> GetThirdPartyIntegration(Realm r)
    {
      Expression<Func<SettingItemModel, bool>> expression = s => s.SettingCategory == -1;
      if (_showPhilipsHue)
      {
        // Philips Hue replaces the starting predicate instead of extending it, so HomeKit is then
        // ORed onto the Philips Hue term alone.
        expression = s => s.SettingCategory == (int)Constants.ItemsCategory.PhilipsHue;
      }

      if (_showHomeKit)
      {
        expression = expression.Or(s => s.SettingCategory == (int)Constants.ItemsCategory.HomeKit);
      }

      return GetAllSettingItemModel(r).Where(expression).OrderBy(s => s.OrderParameter);
    }

    public static IQueryable<CommandItemModel> GetAddThirdPartyIntegrationCommand(Realm r)
    {
      // Filters commands by an ItemsCategory value, unlike the command queries above, which
      // compare against Category values.
      return r.All<CommandItemModel>().Where(s => s.CommandCategory == (int)Constants.ItemsCategory.AddThirdPartyIntegration).OrderBy(s => s.OrderParameter);
    }

    public static IQueryable<WebViewModel> GetWebViewModel(Realm realm)
    {
      return realm.All<WebViewModel>();
    }
  }
}
