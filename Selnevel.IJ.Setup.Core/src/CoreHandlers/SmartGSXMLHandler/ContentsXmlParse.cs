/*
 * Reads a Contents XML file from a contents folder and builds a SmartGSContentsXMLInfo from it.
 * Displayed text is resolved through the StringDictionary of a StringXmlInfo, and image paths are
 * made absolute under that folder. ParseContentsXml is the only entry point. It first stores the
 * string data and folder path in fields that every helper reads, then loads the XML, checks the
 * version elements, and fills the result from the ink and state_detail elements, in that order.
 * Each state_detail becomes one ScenesData made of ViewData objects, which ParseSceneInfo fills
 * with titles, images, buttons, lists, cautions and auto-reply flags. Any early failure returns
 * null rather than a partial result.
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers.SmartGSXMLHandler
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Setup.Core.CoreObjects.XMLInfos.SmartGS;
    using Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData;
    using Setup.Core.CoreObjects.XMLInfos.SmartGS.StringXMLData;
    using Setup.Core.ICoreHandlers.ISmartGSXMLHandler;
    using Setup.Core.ICoreObjects.IXMLInfos.ISmartGS;
    using Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Common.Utility;

    /// <summary>
    /// ContentsXmlParser class
    /// </summary>
    internal class ContentsXmlParse : IContentsXmlParse
    {
        /// <summary>
        /// StringXmlInfo instance
        /// </summary>
        private StringXmlInfo stringXmlData;

        /// <summary>
        /// String of contents file path
        /// </summary>
        private string contentsFullPath;

        /// <summary>
        /// SmartGSContentsXMLInfo instance
        /// </summary>
        private SmartGSContentsXMLInfo contentsXmlData;

        // FXCOMMON-138 Start
        /// <summary>
        /// Method to parse Contents XML
        /// </summary>
        /// <param name="contentsPath">Contents file path</param>
        /// <param name="stringData">StringXmlInfo instance</param>
        /// <returns>Parse result of SmartGSContentsXMLInfo</returns>
        SmartGSContentsXMLInfo IContentsXmlParse.ParseContentsXml(string contentsPath, StringXmlInfo stringData)
        {
            // The separator is added here because contentsPath is expected without a trailing
            // backslash, so a folder "C:\c" gives "C:\c\" followed by the configured relative
            // path.
            string filepathXml = contentsPath + @"\" + Properties.CoreConstants.ContentsXMLRelativePath;

            // A missing Contents file returns null without writing to the trace log; only a load
            // failure is logged.
            if (!File.Exists(filepathXml))
            {
                // If Contents.XML not exsist, return failed.
                return null;
            }

            // The string data is needed by every helper that resolves a string_id, so parsing
            // cannot go ahead without it.
            if (stringData == null)
            {
                // If STRINGS.XML not exsist, return failed.
                return null;
            }

            // These fields are shared state for the private helpers, so they must be assigned
            // before any parsing step runs; each call overwrites the values left by the previous
            // call.
            this.stringXmlData = stringData;

            // Add splash
            this.contentsFullPath = contentsPath + "\\";

            // The document is loaded as a root XElement, so the searches below run on the whole
            // tree.
            XElement doc;

            // Only the load is guarded. Exceptions raised later, such as int.Parse in
            // ParseVersionInfo, are not caught here.
            try
            {
                // Loading the root element.
                doc = XElement.Load(filepathXml);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged before the method returns null.
                CrossModelHandler.TraceLog("SmartGSContentsXML Load Failed Exception：" + ex.Message.ToString(CultureInfo.InvariantCulture));
                return null;
            }

            // A new result object is created on each call, so ink and scene entries from an
            // earlier call are never carried into this one.
            this.contentsXmlData = new SmartGSContentsXMLInfo();

            // Descendants finds namespace-qualified version elements at any depth. An out-of-range
            // version rejects the whole file, while the ink and view steps below cannot fail the
            // parse.
            if (!this.ParseVersionInfo(doc.Descendants(Properties.CoreConstants.ContentsXMLNameSpace + "version")))
            {
                return null;
            }

            // Ink elements are collected from anywhere in the document, not only from direct
            // children of the root.
            this.ParseInkInfo(doc.Descendants(Properties.CoreConstants.ContentsXMLNameSpace + "ink"));

            // Each state_detail found anywhere in the tree becomes one ScenesData entry in
            // StatusDetail.
            this.ParseViewInfo(doc.Descendants(Properties.CoreConstants.ContentsXMLNameSpace + "state_detail"));

            return this.contentsXmlData;
        }

        /// <summary>
        /// Method to parse version information
        /// </summary>
        /// <param name="elements">XElement instance</param>
        /// <returns> True if parse version information successful; otherwise, false. </returns>
        private bool ParseVersionInfo(IEnumerable<XElement> elements)
        {
            // Every version element is checked. If all are in range, the last one sets Version. If
            // there are none, the method returns true and Version keeps the value it got when the
            // object was constructed.
            foreach (XElement element in elements)
            {
                // int.Parse uses the current culture and throws on text that is not an integer.
                // That exception leaves ParseContentsXml uncaught, because only the load is inside
                // the try.
                var version = int.Parse(element.Value, CultureInfo.CurrentCulture);
                // Both bounds are inclusive. With bounds 1 and 3, versions 1, 2 and 3 pass, and 4
                // makes the method return false.
                if (Properties.CoreConstants.SmartGSLowerVersion <= version && version <= Properties.CoreConstants.SmartGSUpperVersion)
                {
                    this.contentsXmlData.Version = version;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        // FXCOMMON-138 End

        /// <summary>
        /// Method to parse ink information
        /// </summary>
        /// <param name="elements">XElement instance</param>
        private void ParseInkInfo(IEnumerable<XElement> elements)
        {
            // Only the first attribute of each ink element decides how it is read. An ink element
            // with no attributes, or whose first attribute is neither color nor status, adds
            // nothing.
            foreach (XElement element in elements)
            {
                if (element.Attributes().Any())
                {
                    // The string converts to an XName with no namespace, so only an un-namespaced
                    // color attribute matches.
                    if (element.FirstAttribute.Name == "color")
                    {
                        var inkColor = new InkColorData() { InkName = element.FirstAttribute.Value };

                        var idElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                        // Only the first string_id child is used. If its ID is not in the
                        // dictionary, InkShowName is left unset rather than falling back to the
                        // raw ID.
                        if (idElements.Any() && this.stringXmlData.StringDictionary.ContainsKey(idElements.First().Value))
                        {
                            inkColor.InkShowName = this.stringXmlData.StringDictionary[idElements.First().Value];
                        }

                        var imageElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "image");
                        if (imageElements.Any())
                        {
                            // Forward slashes in the relative image path are turned into
                            // backslashes. For example, "img/ink/c.png" becomes contentsFullPath +
                            // "img\ink\c.png".
                            inkColor.ImagePath = this.contentsFullPath + imageElements.First().Value.Replace('/', '\\');
                        }

                        this.contentsXmlData.InkColor.Add(inkColor);
                    }

                    // A status ink is read exactly like a color ink but has no display name; only
                    // the status name and image are stored.
                    if (element.FirstAttribute.Name == "status")
                    {
                        var inkStatus = new InkStatusData() { StatusName = element.FirstAttribute.Value };

                        var imageElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "image");
                        if (imageElements.Any())
                        {
                            inkStatus.ImagePath = this.contentsFullPath + imageElements.First().Value.Replace('/', '\\');
                        }

                        this.contentsXmlData.InkStatus.Add(inkStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Method to parse View information
        /// </summary>
        /// <param name="elements">XElement instance</param>
        private void ParseViewInfo(IEnumerable<XElement> elements)
        {
            // Every state_detail yields exactly one ScenesData, even if its view list ends up
            // empty.
            foreach (XElement element in elements)
            {
                var viewDataList = new List<IViewData>();

                // A state_detail without attributes gets an empty scenes name; otherwise the value
                // of its first attribute is used, whatever that attribute is called.
                string scenesName = string.Empty;
                if (element.Attributes().Any())
                {
                    scenesName = element.FirstAttribute.Value;
                }

                var scenes = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "scenes");
                // Without a scenes child, the state_detail element itself is read as a single
                // view, and that ViewData's SceneName is never set.
                if (!scenes.Any())
                {
                    this.CreateSingleViewDataList(element, ref viewDataList);
                }
                else
                {
                    // Only the first scenes element is read, split on commas with no trimming.
                    // "a,b" gives ["a","b"], but "a, b" gives ["a"," b"], and " b" will not match
                    // a scene_detail attribute of "b".
                    var scenesList = scenes.ElementAtOrDefault(0)?.Value.Split(',').ToList();
                    var sceneDetailElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "scene_detail");

                    // The scene_detail elements are matched to scene names later by their first
                    // attribute value, so their order in the document does not matter.
                    this.CreateMultipleViewDataList(sceneDetailElements, scenesList, ref viewDataList);
                }

                // The view list is handed to ScenesData only after it has been filled.
                this.contentsXmlData.StatusDetail.Add(new ScenesData(scenesName, viewDataList));
            }
        }

        /// <summary>
        /// Method to create ViewData list of single view
        /// </summary>
        /// <param name="element">XElement instance</param>
        /// <param name="viewDataList">List of ViewData</param>
        private void CreateSingleViewDataList(XElement element, ref List<IViewData> viewDataList)
        {
            // A new ViewData is created for the single view, and all of its fields come from the
            // state_detail element itself.
            var viewData = new ViewData();

            this.ParseSceneInfo(element, viewData);

            viewDataList.Add(viewData);
        }

        /// <summary>
        /// Method to create ViewData list of multiple view
        /// </summary>
        /// <param name="elements">XElement instance</param>
        /// <param name="scenesList">List of scenes</param>
        /// <param name="viewDataList">List of ViewData</param>
        private void CreateMultipleViewDataList(IEnumerable<XElement> elements, List<string> scenesList, ref List<IViewData> viewDataList)
        {
            // Placeholder views are built first, one per scene name, in the order the names appear
            // in the scenes text. The scene_detail elements then fill those placeholders, so a
            // scene with no matching detail keeps only its SceneName.
            bool smartFlow = CreateViewDataListFormat(scenesList, ref viewDataList);
            if (!smartFlow)
            {
                return;
            }

            // The boolean returned by SetSceneInfoToList is ignored; the list is kept either way.
            this.SetSceneInfoToList(elements, ref viewDataList);
        }

        /// <summary>
        /// Method to create format of ViewDataList
        /// </summary>
        /// <param name="scenesList">List of scene</param>
        /// <param name="viewDataList">List of ViewData</param>
        /// <returns>True if create format of ViewDataList successful; otherwise, false</returns>
        private static bool CreateViewDataListFormat(List<string> scenesList, ref List<IViewData> viewDataList)
        {
            // The lifted comparison is true only for a non-null list with no entries. In that case
            // viewDataList is left unchanged and false is returned.
            if (scenesList?.Count <= 0)
            {
                return false;
            }

            foreach (string scene in scenesList)
            {
                // SceneName is the key that SetSceneInfoToList later compares against each
                // scene_detail's first attribute.
                var viewData = new ViewData() { SceneName = scene };

                viewDataList.Add(viewData);
            }

            return true;
        }

        /// <summary>
        /// Method to set scene information to ViewDataList
        /// </summary>
        /// <param name="elements">XElement instance</param>
        /// <param name="viewDataList">List of ViewData</param>
        /// <returns>True if set scene information to ViewDataList successful; otherwise, false</returns>
        private bool SetSceneInfoToList(IEnumerable<XElement> elements, ref List<IViewData> viewDataList)
        {
            // With no scene_detail elements or no placeholder views, nothing is filled and every
            // view keeps only its SceneName.
            if ((elements != null && elements.Count() <= 0) || viewDataList?.Count <= 0)
            {
                return false;
            }

            // Each scene_detail fills the first view whose SceneName equals its first attribute
            // value, and details that match no name are ignored. Two details with the same name
            // both write to one view: the later one overwrites single values and appends to its
            // lists.
            foreach (XElement element in elements)
            {
                foreach (IViewData viewData in viewDataList)
                {
                    if (element.Attributes().Any() && viewData.SceneName == element.FirstAttribute.Value)
                    {
                        this.ParseSceneInfo(element, viewData);
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Method to parse Scene information
        /// </summary>
        /// <param name="element">XElement instance</param>
        /// <param name="viewData">ViewData instance</param>
        private void ParseSceneInfo(XElement element, IViewData viewData)
        {
            // A title whose ID is not in the dictionary falls back to the raw ID text. If there
            // are several title elements, the last one wins.
            var titleElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "title");
            foreach (XElement titleElement in titleElements)
            {
                var stringIdElements = titleElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                if (stringIdElements.Any())
                {
                    viewData.Title = stringIdElements.First().Value;
                    if (this.stringXmlData.StringDictionary.ContainsKey(stringIdElements.First().Value))
                    {
                        viewData.Title = this.stringXmlData.StringDictionary[stringIdElements.First().Value];
                    }
                }
            }

            // There is no empty-value check here, unlike in ParseCautionInfo. If there are several
            // image elements, the last one sets ImagePath.
            var imageElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "image");
            foreach (XElement iamgeElement in imageElements)
            {
                viewData.ImagePath = this.contentsFullPath + iamgeElement.Value.Replace('/', '\\');
            }

            // Message is resolved only through the dictionary, with no raw-ID fallback. It can be
            // overwritten later by a string_id under selections.
            var messageElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "message");
            foreach (XElement messageElement in messageElements)
            {
                var stringIdElements = messageElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                if (stringIdElements.Any() && this.stringXmlData.StringDictionary.ContainsKey(stringIdElements.First().Value))
                {
                    viewData.Message = this.stringXmlData.StringDictionary[stringIdElements.First().Value];
                }
            }

            // A selections element is routed by the value, not the name, of its first attribute.
            // "application" adds action buttons to ButtonList, and "printer_capability" adds
            // send-data buttons or list entries.
            var selectionElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "selections");
            foreach (XElement selectionElement in selectionElements)
            {
                if (selectionElement.Attributes().Any())
                {
                    // StartBKFW#58097 ok and cancel button translation max bytes
                    if (selectionElement.FirstAttribute.Value == "application")
                    {
                        this.ParseSelectionsApplicationInfo(selectionElement, viewData.ButtonList);
                    }
                    else if (selectionElement.FirstAttribute.Value == "printer_capability")
                    {
                        this.ParseSelectionsCapabilityInfo(selectionElement, viewData);
                    }
                    // EndBKFW#58097
                }

                // Because selections are handled after message elements, a resolvable string_id
                // here replaces any Message set from a message element.
                var stringIdElements = selectionElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                if (stringIdElements.Any() && this.stringXmlData.StringDictionary.ContainsKey(stringIdElements.First().Value))
                {
                    viewData.Message = this.stringXmlData.StringDictionary[stringIdElements.First().Value];
                }
            }

            // Each caution element sets IsShowCaution and is parsed into the same Caution object,
            // so caution details and buttons from several caution elements build up in one place.
            var cautionElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "caution");
            foreach (XElement cautionElement in cautionElements)
            {
                viewData.IsShowCaution = true;
                this.ParseCautionInfo(cautionElement, viewData.Caution);
            }

            // The flag is set in both branches, so a later scene_detail for the same view can
            // clear a value set by an earlier one.
            if (element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "ink_view").Any())
            {
                viewData.IsShowInkView = true;
            }
            else
            {
                viewData.IsShowInkView = false;
            }

            // These auto-reply flags are only ever set to true here, never reset. An app_action
            // value other than the three names checked leaves them unchanged.
            var autoReplyElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "auto_reply");
            foreach (XElement autoReplyElement in autoReplyElements)
            {
                if (autoReplyElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "auto_reply_param").Any())
                {
                    // if exists <auto_reply_param> node
                    viewData.IsAutoReplyWithParam = true;
                    // Only the first auto_reply_param value is kept, even when there are several.
                    viewData.AutoReplyParam = autoReplyElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "auto_reply_param").First().Value;
                }

                var appActionElements = autoReplyElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "app_action");
                if (appActionElements.Any())
                {
                    // if exists <app_action> node
                    string app_action = appActionElements.First().Value;
                    // The comparisons are exact and case-sensitive, so "Select_Language" sets no
                    // flag.
                    if (app_action == "select_language")
                    {
                        viewData.IsAutoReplyWithActionLangage = true;
                    }
                    else if (app_action == "select_country")
                    {
                        viewData.IsAutoReplyWithActionCountry = true;
                    }
                    else if (app_action == "set_time")
                    {
                        viewData.IsAutoReplyWithActionTime = true;
                    }
                }
            }

            var progressElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "progress_message");
            foreach (XElement progressElement in progressElements)
            {
                // Any progress_message element marks the view as a progress view, even when its
                // string_id cannot be resolved.
                viewData.IsProgressView = true;

                var stringIdElements = progressElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                if (stringIdElements.Any() && this.stringXmlData.StringDictionary.ContainsKey(stringIdElements.First().Value))
                {
                    viewData.ProgressString = this.stringXmlData.StringDictionary[stringIdElements.First().Value];
                }
            }
        }

        /// <summary>
        /// Method to parse Selections of application information
        /// </summary>
        /// <param name="element">XElement instance</param>
        /// <param name="buttonList">List of ButtonData</param>
        private void ParseSelectionsApplicationInfo(XElement element, List<IButtonData> buttonList)
        {
            // One ButtonData is added for each selection, in document order. Its type and position
            // come from the first action child and its title from the first string_id child.
            var selectionElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "selection");
            foreach (XElement selectionElement in selectionElements)
            {
                ButtonData button = new ButtonData();

                var actionElements = selectionElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "action");
                if (actionElements.Any())
                {
                    // An action missing from the switch in StoreButtonInfomation leaves the
                    // button's type and position at their ButtonData defaults.
                    StoreButtonInfomation(actionElements.First().Value, button);
                }

                var stringIDElements = selectionElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                // A button title is resolved only through the dictionary; an unknown ID leaves
                // Title unset.
                if (stringIDElements.Any() && this.stringXmlData.StringDictionary.ContainsKey(stringIDElements.First().Value))
                {
                    button.Title = this.stringXmlData.StringDictionary[stringIDElements.First().Value];
                }

                buttonList.Add(button);
            }
        }

        /// <summary>
        /// Method to parse Selections of capability information
        /// </summary>
        /// <param name="element">XElement instance</param>
        /// <param name="viewData">ViewData instance</param>
        private void ParseSelectionsCapabilityInfo(XElement element, IViewData viewData)
        {
            // Each selection becomes a button or a list entry depending on its first ui_type
            // child. Selections whose ui_type is missing or unrecognised are skipped, though their
            // title and parameter are still read.
            var selectionElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "selection");
            foreach (XElement selectionElement in selectionElements)
            {
                bool isButton = false;
                bool isList = false;
                string title = string.Empty;
                string param = string.Empty;

                var uiTypeElements = selectionElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "ui_type");
                if (uiTypeElements.Any())
                {
                    // Only the first ui_type child is compared, and the match is exact and
                    // case-sensitive.
                    var uiTypeElement = uiTypeElements.ElementAt(0).Value;

                    if (uiTypeElement == "button")
                    {
                        isButton = true;
                    }
                    else if (uiTypeElement == "list")
                    {
                        // IsListView becomes true as soon as one list selection is seen and is
                        // never reset here.
                        viewData.IsListView = true;
                        isList = true;
                    }
                }

                if (selectionElement.Attributes().Any())
                {
                    // The first attribute value is both the data a button sends and the parameter
                    // of a list entry.
                    param = selectionElement.FirstAttribute.Value;
                }

                var stringIDElements = selectionElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                if (stringIDElements.Any())
                {
                    // The raw ID is kept as the title when it is not in the dictionary, the same
                    // fallback used for view titles.
                    title = stringIDElements.First().Value;
                    if (this.stringXmlData.StringDictionary.ContainsKey(stringIDElements.First().Value))
                    {
                        title = this.stringXmlData.StringDictionary[stringIDElements.First().Value];
                    }
                }

                if (isButton)
                {
                    // Every capability button starts at NonPositionButton, and StoreButtonPosition
                    // then moves it only for known parameters. For example, "negative" becomes
                    // CancelPositionButton, while "other" stays NonPositionButton.
                    var button = new ButtonData()
                    {
                        Title = title,
                        SendData = param,
                        ButtonActionType = ButtonType.SendDataButton,
                        ButtonPositionType = ButtonPosition.NonPositionButton
                    };

                    // Translate selection "Send_Data" to twain transmit button type
                    StoreButtonPosition(param, button);

                    viewData.ButtonList.Add(button);
                }
                else if (isList)
                {
                    var listData = new ListData()
                    {
                        Param = param,
                        Title = title
                    };

                    viewData.ListDataList.Add(listData);
                }
            }
        }

        /// <summary>
        /// Method to parse Caution information
        /// </summary>
        /// <param name="element">XElement instance</param>
        /// <param name="caution">CautionData instance</param>
        private void ParseCautionInfo(XElement element, ICautionData caution)
        {
            // All direct string_id children are checked, and the last one found in the dictionary
            // sets the caution title.
            var stringIdElements = element.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
            foreach (XElement stringIdElement in stringIdElements)
            {
                if (this.stringXmlData.StringDictionary.ContainsKey(stringIdElement.Value))
                {
                    caution.Title = this.stringXmlData.StringDictionary[stringIdElement.Value];
                }
            }

            // Descendants excludes the element itself, so only caution elements nested at any
            // depth inside this one become detail entries.
            var cautionDetailElements = element.Descendants(Properties.CoreConstants.ContentsXMLNameSpace + "caution");
            foreach (XElement cautionDetailElement in cautionDetailElements)
            {
                var cautionDetail = new CautionDetailData();

                var stringIdElements2 = cautionDetailElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "string_id");
                if (stringIdElements2.Any() && this.stringXmlData.StringDictionary.ContainsKey(stringIdElements2.First().Value))
                {
                    cautionDetail.Message = this.stringXmlData.StringDictionary[stringIdElements2.First().Value];
                }

                var imageElements = cautionDetailElement.Elements(Properties.CoreConstants.ContentsXMLNameSpace + "image");
                // Empty image text is skipped here, so ImagePath is never set to the bare folder
                // path.
                if (imageElements.Any() && !string.IsNullOrEmpty(imageElements.First().Value))
                {
                    cautionDetail.ImagePath = this.contentsFullPath + imageElements.First().Value.Replace('/', '\\');
                }

                caution.CautionDetailList.Add(cautionDetail);
            }

            // StartBKFW#58097 ok and cancel button translation max bytes
            var selectionElements = element.Descendants(Properties.CoreConstants.ContentsXMLNameSpace + "selections");
            // Descendants also finds selections inside nested caution elements. Only those whose
            // first attribute is "application" add buttons, and they go to the caution's
            // ButtonList, not the view's.
            foreach (XElement selectionElement in selectionElements)
            {
                if (selectionElement.Attributes().Any() && selectionElement.FirstAttribute.Value == "application")
                {
                    this.ParseSelectionsApplicationInfo(selectionElement, caution.ButtonList);
                }
            }

            // EndBKFW#58097
        }

        /// <summary>
        /// Method to store button information
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="buttonData">ButtonData instance</param>
        private static void StoreButtonInfomation(string action, ButtonData buttonData)
        {
            // show_web_manual and transmit_to_printer share the next position with next_scene, and
            // any other action string leaves the button untouched.
            switch (action)
            {
                case "back_scene":
                    buttonData.ButtonActionType = ButtonType.BackSceneButton;
                    buttonData.ButtonPositionType = ButtonPosition.BackPositionButton;
                    break;
                case "next_scene":
                    buttonData.ButtonActionType = ButtonType.NextSceneButton;
                    buttonData.ButtonPositionType = ButtonPosition.NextPositionButton;
                    break;
                case "show_web_manual":
                    buttonData.ButtonActionType = ButtonType.ShowWebManualButton;
                    buttonData.ButtonPositionType = ButtonPosition.NextPositionButton;
                    break;
                case "close_dialog":
                    buttonData.ButtonActionType = ButtonType.CloseDialogButton;
                    buttonData.ButtonPositionType = ButtonPosition.ClosePositionButton;
                    break;
                case "transmit_to_printer":
                    buttonData.ButtonActionType = ButtonType.SendSelectedDataButton;
                    buttonData.ButtonPositionType = ButtonPosition.NextPositionButton;
                    break;
            }
        }

        /// <summary>
        /// Method to translate selection "Send_Data" to twain transmit button type
        /// </summary>
        /// <param name="sendParam">SendParam</param>
        /// <param name="buttonData">ButtonData instance</param>
        private static void StoreButtonPosition(string sendParam, ButtonData buttonData)
        {
            // positive and neutral both map to the next position. Any other parameter keeps the
            // NonPositionButton set when the button was created.
            switch (sendParam)
            {
                case "positive":
                    buttonData.ButtonPositionType = ButtonPosition.NextPositionButton;
                    break;
                case "negative":
                    buttonData.ButtonPositionType = ButtonPosition.CancelPositionButton;
                    break;
                case "neutral":
                    buttonData.ButtonPositionType = ButtonPosition.NextPositionButton;
                    break;
                case "back":
                    buttonData.ButtonPositionType = ButtonPosition.BackPositionButton;
                    break;
            }
        }
    }
}
