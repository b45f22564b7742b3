/*
 * Static file helpers. createORwriteConfigFile appends one line to a file and creates the file if
 * needed. WriteToFile writes the Boost entries of an item list as a tab-separated report to
 * UpgradeConfig.txt under Application.dataPath.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class FileOperation : MonoBehaviour {

		public static void createORwriteConfigFile(string path,string name,string info)
		{
				StreamWriter sw;
				// The path and name are joined with "//".
				FileInfo t = new FileInfo(path+"//"+ name);
				if(! t.Exists)
				{
						//如果此文件不存在则创建
						sw = t.CreateText();
				}else{
						//如果此文件存在则打开
						sw = t.AppendText();
				}
			
				//以行的形式写入信息
				sw.WriteLine(info);
				sw.Close();
				//销毁流
				sw.Dispose();
		}

		//删除指定文件
		public static void DeleteFile(string path, string name)
		{
				File.Delete(path+"//"+ name);
		}

		public static void WriteToFile (List<ItemInfo> itemList)
		{
				// Deleting first makes each call replace the report instead of appending to it;
				// File.Delete does not throw when the file is absent.
				DeleteFile (Application.dataPath, "UpgradeConfig.txt");
				string str = string.Empty;
				for (int i = 0; i < itemList.Count; i ++) {
						if (itemList [i].Type == "Boost") {
								// One line per Boost item, each ending in \n; WriteLine then adds
								// another line break after the whole string.
								str += "ID:" + itemList [i].Id + "\tName:" 				+ itemList [i].Name 
								+ "\t描述:" +　itemList [i].Description 
								+ "\t价格:"
								+ 						itemList [i].OrigPrice
								+ "\t"
								+ 						itemList [i].OrigPrice1
								+ "\t"
								+ 						itemList [i].OrigPrice2
								+ "\t"
								+ 						itemList [i].OrigPrice3
								+ "\t"
								+ 						itemList [i].OrigPrice4
								+  "\t升级:"			+ itemList [i].UpgradeVal
								+ "\t"
								+ 						itemList [i].UpgradeVal2
								+ "\t"
								+ 						itemList [i].UpgradeVal3
								+ "\t"
								+ 						itemList [i].UpgradeVal4
								+ "\n";
						}
				}
						
				createORwriteConfigFile (Application.dataPath, "UpgradeConfig.txt", str);
		}
}
