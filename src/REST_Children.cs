/*
 * Sends child-profile requests to the server and folds the answers into shared game data. Each
 * operation pairs a *_UWR method with a WaitForRequest_ coroutine. The *_UWR method builds a
 * UnityWebRequest carrying the JWT Authorization header. The coroutine sends it, hides the loading
 * window when loader is set, and reports an int code to the caller's Action. Successful responses
 * are parsed into the static childParse or childrenParse, or copied onto the child held by
 * ChildrensController, so callers read those after the callback. Error statuses are stored in
 * REST.code, and for some statuses the flags read after DoParse_Error choose the code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Networking;

using SimpleJSON;
using ElvoNix;
using System.Text;
using System;

public class REST_Children : REST
{

   public List<string> childrenIds;
   /// <summary>
   /// Rebuilt as a new list by DoParse_GetChildren on each successful GET, holding the children
   /// from that response.
   /// </summary>
   public static List<Children> childrenParse;
   /// <summary>
   /// Static, so it is shared by every instance and overwritten by each request builder; it holds
   /// only the URL of the most recent request.
   /// </summary>
   static string urlAux;
   /// <summary>
   /// Set from elsewhere to ask for the loading window to be hidden; Update carries it out on the
   /// next frame.
   /// </summary>
   public static bool disableLoader = false;
   /// <summary>
   /// Static holder of the last child parsed from a coin, add or refresh response; ReviewIDChild
   /// reads it to replace an entry in the parent's list.
   /// </summary>
   public static Children childParse = null;

   /// <summary>
   /// Checks the static flag every frame, hides the loading window once, then clears the flag so
   /// later frames do nothing until it is set again.
   /// </summary>
   void Update()
   {
      if(disableLoader)
      {
         UIViewsController.instance.HideWindowsLoading();
         disableLoader = false;
      }
   } // UPDATE

   /// <summary>
   /// Keeps one coin total per child id. Coins for an id already in the log are added to that
   /// entry, and an unknown id gets a new entry. Example: with a log holding id "a" at 5, adding
   /// a:3 makes it 8, and adding b:2 appends a second entry with 2.
   /// </summary>
   public void AddCoinsChildToLog(CoinsChild cc)
   {
      Debug.Log("<coins> AddCoinsChildToLog()");
      // The log list is created lazily so the first call on a fresh DataController does not touch
      // a null list.
      if(DataController.instance.logs.coinsLogs == null)
      {
         DataController.instance.logs.coinsLogs = new List<WelveLorLog_COINS>();
      }
      bool flag = false;
      int size = DataController.instance.logs.coinsLogs.Count;
      if(size > 0)
      {
         // Linear search; the break stops at the first match, so only the first entry with a given
         // id is ever updated.
         for(int i=0; i<size; i++)
         {
            WelveLorLog_COINS plcAux = DataController.instance.logs.coinsLogs[i];
            if(plcAux.id == cc.id)
            {
               // Writing to plcAux changes the stored entry only if WelveLorLog_COINS is a class;
               // if it were a struct this sum would be lost.
               plcAux.coins += cc.coins;
               flag = true;
               break;
            }
         }

         if(!flag)
         {
            DataController.instance.logs.coinsLogs.Add(new WelveLorLog_COINS(cc.id,cc.coins));
         }
      }
      else
      {
         DataController.instance.logs.coinsLogs.Add(new WelveLorLog_COINS(cc.id,cc.coins));   
      }

      Debug.Log("<coins> AddCoinsChildToLog() "+cc.coins+" "+DataController.instance.logs.coinsLogs.Count);

   }


   #region PUT_COINS_FOR_CHILD

   /// <summary>
   /// Builds the PUT to /children/{id}/coins with the whole CoinsChild serialized by JsonUtility as
   /// the body. It only prepares the request; WaitForRequest_PUT_CoinsChild_UWR sends it.
   /// </summary>
   public UnityWebRequest PUT_CoinsChild_UWR(CoinsChild cc)
   {
      ReviewWindowsLoader();

      urlAux = urlServer + "/children/" + cc.id + "/coins";
      UnityWebRequest request = new UnityWebRequest(urlAux, "PUT");
      // With chunked transfer off, the body is sent with a Content-Length header instead of
      // chunked encoding.
      request.chunkedTransfer = false;

      string sendData = JsonUtility.ToJson(cc);

      if (sendData != null)
      {
         byte[] bodyRaw = Encoding.UTF8.GetBytes(sendData);
         request.uploadHandler = new UploadHandlerRaw(bodyRaw);
         request.downloadHandler = new DownloadHandlerBuffer();
         request.SetRequestHeader("Content-Type", "application/json");

         request.SetRequestHeader("Authorization", "JWT " + GetJWT());

         Debug.LogWarning("<api><coins><child> - PUT CoinsChild DATA: " + sendData);
      }

      return request;
   }

   /// <summary>
   /// Unlike the other coroutines in this class, 0 means success here. It reports 0 after the child
   /// is parsed and applied, 2 on a 401 with the session-capacity flag set, and 1 for every other
   /// failure.
   /// </summary>
   public IEnumerator WaitForRequest_PUT_CoinsChild_UWR(UnityWebRequest data, Action<int> action)
   {
      yield return data.SendWebRequest();

      if (loader)
      {
         UIViewsController.instance.HideWindowsLoading();
      }

      if (data.isNetworkError || data.isHttpError)
      {
         REST.code = data.responseCode;
         switch (REST.code)
         {
            case 401:
            {
                  // The sessionCapacityFull flag is read right after DoParse_Error has parsed the
                  // error body.
                  DoParse_Error(data.downloadHandler.text);

                  if(DataController.instance.api.sessionCapacityFull)
                  {
                     action(2);
                  }
                  else
                  {
                     action(1);
                  }
                  break;
            }
            case 500:
            {
               action(1);
               break;
            }
            default:
            {
               action(1);
               break;
            }
         }
      }
      else
      {
         // Parsing runs before the callback, so the updated child is already in place when the
         // caller reacts to 0.
         DoParse_ChildAndSet(data.downloadHandler.text);
         action(0);
      }
   }

   /// <summary>
   /// Deserializes the response with JsonUtility and keeps it in childParse. If ChildrensController
   /// already holds a child with that id, name, age, color and coins are copied onto that existing
   /// object, so code holding a reference to it sees the new values. A child not found there is
   /// only kept in childParse.
   /// </summary>
   public void DoParse_ChildAndSet(string textToParse)
   {
      Children child = JsonUtility.FromJson<Children>(textToParse);
      childParse = child;
      Children childAux = ChildrensController.instance.GetChildById(child.id);
      if(childAux != null)
      {
         Debug.LogWarning("<api><child> - DoParse_ChildAndSet() - FOUND");
         childAux.name = child.name;
         childAux.age = child.age;
         childAux.color = child.color;
         childAux.coins = child.coins;
      }
   }

   #endregion



   #region ADD_CHILDREN_USER

   /// <summary>
   /// Builds the POST to /children that creates a child, first showing the loading window when
   /// loader is set and it is not already shown. Only name, age and color are copied into the
   /// request object, so id, coins and timestamps on the passed child are not sent.
   /// </summary>
   public UnityWebRequest POST_AddChild_UWR(Children child)
   {
      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
      }

      urlAux = urlServer + "/children";
      UnityWebRequest request = new UnityWebRequest(urlAux, "POST");
      request.chunkedTransfer = false;

      ChildParentListRequest req = new ChildParentListRequest();
      req.name = child.name;
      req.age = child.age;
      req.color = child.color;
      
      jwtAux = GetJWT();

      string sendData = JsonUtility.ToJson(req);
      // Nests the serialized fields under a child key, giving a body of the form {"child":{...}}.
      sendData = "{\"child\":" + sendData + "}";

      if (sendData != null)
      {
         byte[] bodyRaw = Encoding.UTF8.GetBytes(sendData);
         request.uploadHandler = new UploadHandlerRaw(bodyRaw);
         request.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
         request.SetRequestHeader("Content-Type", "application/json");

         request.SetRequestHeader("Authorization", "JWT " + jwtAux);

         Debug.LogWarning("<api><child> ADD CHILD - POST: " + sendData);
      }

      return request;
   }

   /// <summary>
   /// Reports 1 on success and 10 on a 401 flagged as an expired session. A 422 flagged as profile
   /// capacity exceeded gives 2, maintenance (503) gives 503, and anything else gives 0.
   /// </summary>
   public IEnumerator WaitForRequest_AddChild_UWR(UnityWebRequest data, Action<int> action)
   {
      yield return data.SendWebRequest();

      if (loader)
      {
         UIViewsController.instance.HideWindowsLoading();
      }

      if (data.isNetworkError  || data.isHttpError)
      {
         REST.code = data.responseCode;
         switch (REST.code)
         {
            case 401:
            {
               Debug.Log("<child><api> - Token problem");
               DoParse_Error(data.downloadHandler.text);

               if(DataController.instance.api.sessionExpired)
               {
                  action(10);
               }
               else
               {
                  action(0);
               }
               break;
            }
            case 422:
            {
               Debug.Log("<child><api> - Errors when creating Child");
               DoParse_Error(data.downloadHandler.text);

               if(DataController.instance.api.profileCapacityExceeded)
               {
                  action(2);
               }
               else
               {
                  action(0);
               }
               break;
            }
            case 500:
            {
               Debug.Log("<child><api> - Unexpected error in the server");
               action(0);
               break;
            }
            case 503:
            {
               Debug.Log("<child><api> - Maintenance");
               action(503);
               break;
            }
            default:
            {
               action(0);
               break;
            }
         }
         
      }
      else
      {
         DoParse_AddChild(data.downloadHandler.text);
         action(1);
      }
   }

   /// <summary>
   /// Reads the created child field by field with SimpleJSON. int.Parse throws if age is missing or
   /// not an integer, which ends the coroutine before action(1) runs.
   /// </summary>
   public void DoParse_AddChild(string textToParse)
   {
      JSONNode jSONObject = JSON.Parse(textToParse);
      Debug.LogWarning("<api><child> ADD CHILD - DO PARSE: " + textToParse);
      Children child = new Children {
         id = jSONObject["id"].Value,
         name = jSONObject["name"].Value,
         age = int.Parse(jSONObject["age"].Value),
         color = jSONObject["color"].Value,
         created_at = jSONObject["created_at"].Value,
         updated_at = jSONObject["updated_at"].Value
      };
      child.InitializeProgress(false);
      childParse = child;
   }
   #endregion

   /********** DELETE_CHILDREN_USER ***********/
   #region DELETE_CHILDREN

   public UnityWebRequest DELETE_DeleteChild_UWR(string id)
   {
      // The id is appended to the path as given. The request has no body and no download handler,
      // and unlike the other builders it does not show the loading window.
      urlAux = urlServer + "/children/"+id;
      UnityWebRequest request = new UnityWebRequest(urlAux, "DELETE");
      request.chunkedTransfer = false;

      request.SetRequestHeader("Content-Type", "application/json");
      request.SetRequestHeader("Authorization", "JWT " + GetJWT());

      return request;
   }

   /// <summary>
   /// Reports 1 on success and 0 on errors. A 404 is reported as an error like the others,
   /// so the caller always receives an answer.
   /// </summary>
   public IEnumerator WaitForRequest_DeleteChild_UWR(UnityWebRequest data, Action<int> action)
   {
      yield return data.SendWebRequest();

      if (loader)
      {
         UIViewsController.instance.HideWindowsLoading();
      }

      // Every failing status, listed or not, reaches action(0); REST.code still records which one
      // it was.
      if (data.isNetworkError   || data.isHttpError)
      {
         REST.code = data.responseCode;
         switch (REST.code)
         {
            case 401:
            {
                  action(0);
               break;
            }
            case 404:
            {
                  action(0);
               break;
            }
            case 422:
            {
               action(0);
               break;
            }
            case 500:
            {
               action(0);
               break;
            }
            default:
            {
               action(0);
               break;
            }
         }      
      }
      else
      {
         Debug.Log("<api><user> - DELETE - Child Removed");
         action(1);
      }
   }

   #endregion

   #region GET_CHILDREN

   public UnityWebRequest GET_GetChildren_UWR()
   {
      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
      }

      urlAux = urlServer + "/children"; 
      UnityWebRequest request = new UnityWebRequest(urlAux, "GET");
      request.chunkedTransfer = false;

      jwtAux = GetJWT();

      request.downloadHandler = new DownloadHandlerBuffer();

      request.SetRequestHeader("Authorization", "JWT " + jwtAux);

      return request;
   }

   /// <summary>
   /// Reports 1 after childrenParse is refilled, 10 on a 401 flagged as an expired session, and 0
   /// otherwise.
   /// </summary>
   public IEnumerator WaitForRequest_GetChildren_UWR(UnityWebRequest data, Action<int> action)
   {
      yield return data.SendWebRequest();

      if (loader)
      {
         UIViewsController.instance.HideWindowsLoading();
      }

      if (data.isNetworkError || data.isHttpError)
      {
         REST.code = data.responseCode;
         switch (REST.code)
         {
                  case 401:
                  {
                     Debug.LogError("<api><user> - GET CHILDREN - Token problem");
                     DoParse_Error(data.downloadHandler.text);

                     if(DataController.instance.api.sessionExpired)
                     {
                        action(10);
                     }
                     else
                     {
                        action(0);
                     }
                     break;
                  }
               default:
               {
                     Debug.LogError("<api><user> - GET CHILDREN - Token problem " + data.isNetworkError + " " + data.isHttpError);
                        action(0);
                  break;
               }
         }   
      }
      else
      {
         DoParse_GetChildren(data.downloadHandler.text);
         action(1);
      }
   }

   /// <summary>
   /// JsonUtility cannot read a top-level JSON array, so the response array is wrapped as the Items
   /// field of an object: [{...},{...}] becomes { "Items": [{...},{...}]}. childrenParse is rebuilt
   /// from scratch, so an empty array leaves it empty rather than null.
   /// </summary>
   public void DoParse_GetChildren(string textToParse)
   {
      textToParse = "{ \"Items\": " + textToParse + "}";
      Debug.Log("<api> - DoParse_GetChildren() " + textToParse);

      Children[] childs = JsonHelper.FromJson<Children>(textToParse);
      childrenParse = new List<Children>();
      for (int i=0;i<childs.Length; i++)
      {
         childrenParse.Add(childs[i]);
      }
   }
   #endregion



   #region PUT_REFRESH_DATA_CHILDREN

   /// <summary>
   /// Builds a PUT to /children/{id}. Only type "name" produces a body, {"id":
   /// "&lt;id&gt;","child": {"name": "&lt;name&gt;"}}, built by string concatenation. For any other
   /// type, sendData stays an empty string and an empty body is uploaded.
   /// </summary>
   public UnityWebRequest PUT_RefreshDataChild_UWR(Children child, string type)
   {
      Debug.LogWarning("<api> - PUT_RefreshDataChild");

      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
         
      }

      urlAux = urlServer + "/children/" + child.id; 
      UnityWebRequest request = new UnityWebRequest(urlAux, "PUT");
      request.chunkedTransfer = false;

      ChildParentListRequest req = new ChildParentListRequest();
      req.name = child.name;
      req.age = child.age;
      req.color = child.color;

      jwtAux = GetJWT();

      string sendData = "";

      if(type == "name")
      {
         sendData = "{\"id\": \"" + child.id + "\",\"child\": {\"name\": \"" + child.name + "\"}}";
      }

      if (sendData != null)
      {
         byte[] bodyRaw = Encoding.UTF8.GetBytes(sendData);
         request.uploadHandler = new UploadHandlerRaw(bodyRaw);
         request.downloadHandler = new DownloadHandlerBuffer();
         request.SetRequestHeader("Content-Type", "application/json");

         request.SetRequestHeader("Authorization", "JWT " + jwtAux);

         Debug.LogWarning("JSON ADD CHILD - POST: " + sendData);
      }

      return request;
   }

   /// <summary>
   /// Reports 1 after childParse is rebuilt from the response, 10 on a 401 flagged as an expired
   /// session, and 0 otherwise.
   /// </summary>
   public IEnumerator WaitForRequest_RefreshDataChild_UWR(UnityWebRequest data, Action<int> action)
   {
      Debug.Log("<api> - WaitForRequest_RefreshDataChild_UWR");

      yield return data.SendWebRequest();

      if (loader)
      {
         UIViewsController.instance.HideWindowsLoading();
      }

      if (data.isNetworkError || data.isHttpError)
      {
         REST.code = data.responseCode;
         switch (REST.code)
         {
            case 401:
            {
                  Debug.LogError("REFRESH - Token problem");
                  DoParse_Error(data.downloadHandler.text);

                  if(DataController.instance.api.sessionExpired)
                  {
                     action(10);
                  }
                  else
                  {
                     action(0);
                  }
                  break;
            }
            default:
            {
               action(0);
               break;
            }
         }         
      }
      else
      {
         Debug.Log("REFRESH - Child Refresh");
         DoParse_RefreshDataChild(data.downloadHandler.text);
         action(1);
      }
   }
/// <summary>
/// Replaces childParse with a new object built from the response instead of updating an existing
/// child, so ReviewIDChild can swap it into the parent's list. int.Parse throws if age is absent or
/// not an integer.
/// </summary>
public void DoParse_RefreshDataChild(string textToParse)
   {
      JSONNode jSONObject = JSON.Parse(textToParse);
      childParse = new Children {
         id = jSONObject["id"].Value,
         name = jSONObject["name"].Value,
         age = int.Parse(jSONObject["age"].Value),
         color = jSONObject["color"].Value,
         created_at = jSONObject["created_at"].Value,
         updated_at = jSONObject["updated_at"].Value
      };
   }
   #endregion

   ///////////////////////////////////////////////////////

   public void ReviewIDChild(Children child)
   {
      if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT")) // change id of child access in data
      {
         // Assigns the object in childParse to the first matching slot and returns, so childParse
         // must already hold the refreshed child. App types other than PARENT leave the list
         // untouched.
         for (int i = 0; i < DataController.instance.parent.childrens.Count; i++)
         {
            if (DataController.instance.parent.childrens[i].id.Equals(child.id))
            {
               DataController.instance.parent.childrens[i] = childParse;
               return;
            }
         }
      }
      
   }
}
