/*
 * Downloads a promo list as XML, turns each child of the aeconfig root into a FieldModel from four
 * attributes, and puts the result in RecommandModel.fieldList. Any error is logged.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Downloads the promo list from the update server: root aeconfig, one child a promo with the
/// attributes name, icon, icon2 and url.
/// </summary>
public class RecommandHandler
{
    public static void ObtainRecommand()
    {
        // Stored even when loading fails, so a failed download leaves an empty list, or the
        // entries read before the error.
        List<FieldModel> fields = new List<FieldModel>();
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // Refuses DTDs in the downloaded document.
            settings.ProhibitDtd = true;
            using (XmlReader reader = XmlReader.Create("http://updates.example/recommand/recommand_en.xml", settings))
            {
                xmlDoc.Load(reader);
            }
            foreach (XmlElement xe in xmlDoc.SelectSingleNode("aeconfig").ChildNodes)
            {
                FieldModel field = new FieldModel();
                field.name = xe.GetAttribute("name");
                field.icon = xe.GetAttribute("icon");
                field.icon2 = xe.GetAttribute("icon2");
                field.url = xe.GetAttribute("url");
                fields.Add(field);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Load recommand error: " + ex.Message);
        }
        RecommandModel.fieldList = fields;
    }
}
