/*
 * Requests a child's intelligence and achievement data, posts challenge attempts, and turns the
 * replies into lists the game reads. GET_GetIntelligences fills the shared id/slug catalog in
 * DataController. DoParse_GetCurrentIntelligence then matches a child's scores against that
 * catalog by id, so the catalog must be loaded first or every score is dropped. Each *_UWR builder
 * is paired with a WaitForRequest_ coroutine that sends it, hides the loading window when loader
 * is set, and reports an int code to the caller's Action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ElvoNix;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class Intelligences{
   public List<Intelligence> intelligences;
}

/// <summary>
/// One catalog entry: the server id that score responses refer to, and the slug that
/// DoParse_GetCurrentIntelligence copies into IntelligenceData.name.
/// </summary>
[Serializable]
public class Intelligence{
   public string id;
   public string slug;

   public Intelligence()
   {

   }

   public Intelligence(string i, string s)
   {
      id = i;
      slug = s;
   }
}

/// <summary>
/// Raw score for one intelligence id as read from the current-scores response, before the id is
/// matched to a slug.
/// </summary>
public class InteAux{
   public string id;
   public float score;
}

/// <summary>
/// Element type of the array parsed from the super achievement-card scores response.
/// </summary>
[Serializable]
public class SuperAchievementCardScore{
   public string slug;
   public float score;
}


public class REST_Intelligences : REST
{
   #region Differents KPIs/AC
   /// <summary>
   /// Static, so it is shared by all instances; each builder overwrites it with its own URL.
   /// </summary>
   static string urlAux;
   /// <summary>
   /// Both lists are rebuilt by DoParse_GetCurrentIntelligence: raw id/score pairs here, the same
   /// scores keyed by slug in the next list.
   /// </summary>
   public List<InteAux> childInteObtained;
   public List<IntelligenceData> childIntelligencesObtained;

   /********** get_super_scores ***********/
   public SuperAchievementCardScore[] childSuperAchievementCardScores;

   /************************ DISABLE SECOND LOADER ***************/
   public static bool disableLoader = false;
   
   /// <summary>
   /// Hides the loading window once on the frame after disableLoader is set, then clears the flag.
   /// </summary>
   void Update()
   {
      if(disableLoader)
      {
         UIViewsController.instance.HideWindowsLoading();
         disableLoader = false;
      }
   }
   #endregion

   #region POST_CHALLENGE_ATTEMPT
   /// <summary>
   /// Posts a played challenge to /challenge_attempts with the whole log object serialized by
   /// JsonUtility as the body.
   /// </summary>
   public UnityWebRequest POST_ChallengeAttempt_UWR(WelveLorLog_CHALLENGE_PLAYED attempt)
   {
      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
      }

      urlAux = urlServer + "/challenge_attempts";
      UnityWebRequest request = new UnityWebRequest(urlAux, "POST");
      // With chunked transfer off, the body is sent with a Content-Length header instead of
      // chunked encoding.
      request.chunkedTransfer = false;

      jwtAux = GetJWT();

      string sendData = JsonUtility.ToJson(attempt);

      if (sendData != null)
      {
         byte[] bodyRaw = Encoding.UTF8.GetBytes(sendData);
         request.uploadHandler = new UploadHandlerRaw(bodyRaw);
         request.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
         request.SetRequestHeader("Content-Type", "application/json");

         request.SetRequestHeader("Authorization", "JWT " + jwtAux);

         Debug.LogWarning("<challenge><attempt><json><api> - POST: " + sendData);
      }

      return request;
   }

   /// <summary>
   /// Reports 1 on success and 10 on a 401 flagged as an expired session. A 404 flagged as an
   /// unknown challenge slug gives 66, maintenance (503) gives 503, and anything else gives 0.
   /// </summary>
   public IEnumerator WaitForRequest_ChallengeAttempt_UWR(UnityWebRequest data, Action<int> action)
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
               Debug.Log("<attempt><json>- Token problem");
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
            case 404:
            {
               Debug.LogError("<attempt><json> - Not found");
               DoParse_Error(data.downloadHandler.text);
               if(DataController.instance.api.challengeSlugNotFound)
               {
                  action(66);
               }
               else
               {
                  action(0);
               }
               break;
            }
            case 422:
            {
               Debug.Log("<attempt><json> - Errors when creating ChallengeAttempt");
               action(0);
               break;
            }
            case 500:
            {
               Debug.Log("<attempt><json> - Unexpected error in the server");
               action(0);
               break;
            }
            case 503:
            {
               Debug.Log("<attempt><json> - Maintenance");
               action(503);
               break;
            }
            default:
            {
               Debug.Log("<attempt><json> - DEFAULT");
               action(0);
               break;
            }
         }
      }
      else
      {
         DoParse_ChallengeAttempt(data.downloadHandler.text);
         action(1);
      }
   }

   /// <summary>
   /// The success body is only logged; nothing from it is stored.
   /// </summary>
   public void DoParse_ChallengeAttempt(string textToParse)
   {
      Debug.Log("<attempt><json> - Parse: " + textToParse);
   }
   
   #endregion

   #region GET_INTELLIGENCES
   /// <summary>
   /// Builds the GET to /intelligences that loads the catalog; it sends no body.
   /// </summary>
   public UnityWebRequest GET_GetIntelligences_UWR()
   {
      Debug.Log("<api><intelligence> = GET_GetIntelligences_UWR");
      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
      }

      urlAux = urlServer + "/intelligences"; 
      UnityWebRequest request = new UnityWebRequest(urlAux, "GET");
      request.chunkedTransfer = false;

      jwtAux = GetJWT();

      request.downloadHandler = new DownloadHandlerBuffer();

      request.SetRequestHeader("Authorization", "JWT " + jwtAux);

      return request;
   }

   /// <summary>
   /// Reports 1 once the catalog is replaced and 0 on any failure. Its 401 branch does not parse
   /// the error body, so it never reports 10.
   /// </summary>
   public IEnumerator WaitForRequest_GET_GetIntelligences_UWR(UnityWebRequest data, Action<int> action)
   {
      yield return data.SendWebRequest();

      if(loader)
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
                     Debug.LogError("<api> - INTE CHILDREN - Token problem");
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
         DoParse_GetIntelligences(data.downloadHandler.text);

         action(1);
      }
   }

   /// <summary>
   /// Wraps the response array under Items so SimpleJSON indexing works as in the other list
   /// parsers, then rebuilds the catalog from scratch. Only indices 0 to 7 are read: with more than
   /// eight intelligences the rest are dropped, and with fewer the null check skips absent indices.
   /// </summary>
   public void DoParse_GetIntelligences(string textToParse)
   {
      Debug.Log("<api><intelligence> = DoParse_GetIntelligences");

      textToParse = "{ \"Items\": " + textToParse + "}";

      var jsonData = JSON.Parse(textToParse);

      DataController.instance.intelligencesInformation.intelligences = new List<Intelligence>();

      for (int index = 0; index < 8; index++)
      {
         if(jsonData["Items"][index] != null)
         {
            Intelligence inte = new Intelligence();
            inte.id = jsonData["Items"][index]["id"].Value.ToString();
            inte.slug = jsonData["Items"][index]["slug"].Value.ToString();
                  
            DataController.instance.intelligencesInformation.intelligences.Add(inte);
         }
      }

   }

   #endregion

   #region GET_CURRENT_INTELLIGENCE_CHILDREN

   /// <summary>
   /// Builds the GET for one child's current intelligence scores at
   /// /children/{id}/intelligence_scores/current.
   /// </summary>
   public UnityWebRequest GET_CurrentIntelligence_UWR(string id)
   {
      Debug.Log("<api><intelligence> = GET_CurrentIntelligence_UWR");

      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
      }

      urlAux = urlServer + "/children/"+id+"/intelligence_scores/current"; 
      UnityWebRequest request = new UnityWebRequest(urlAux, "GET");
      request.chunkedTransfer = false;

      jwtAux = GetJWT();

      request.downloadHandler = new DownloadHandlerBuffer();

      request.SetRequestHeader("Authorization", "JWT " + jwtAux);

      return request;
   }

   public IEnumerator WaitForRequest_GetCurrentIntelligence_UWR(UnityWebRequest data, Action<int> action)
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
                     Debug.LogError("INTELLIGENCES - Token problem");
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
         DoParse_GetCurrentIntelligence(data.downloadHandler.text);
         action(1);
      }
   }

   /// <summary>
   /// Reads up to eight id/score pairs, then joins them against the catalog to produce slug/score
   /// entries. Scores are parsed with the invariant culture, so "0.75" reads the same on devices
   /// that use comma decimals; a missing or malformed score throws. Example: scores [A:0.5, B:0.75]
   /// with catalog [A→"x", B→"y"] give [y:0.75, x:0.5], reversed because both loops run backwards.
   /// An id absent from the catalog adds nothing.
   /// </summary>
   public void DoParse_GetCurrentIntelligence(string textToParse)
   {
      textToParse = "{ \"Items\": " + textToParse + "}";

      Debug.Log("<api><intelligence><json> = DoParse_GetCurrentIntelligence "+textToParse);

      var N = JSON.Parse(textToParse);

      childInteObtained = new List<InteAux>();
      childIntelligencesObtained = new List<IntelligenceData>();

      for (int index = 0; index < 8; index++)
      {
         if(N["Items"][index] != null)
         {
            InteAux inteAux = new InteAux();
            inteAux.id = N["Items"][index]["intelligence_id"].Value;
            inteAux.score = float.Parse(N["Items"][index]["score"].Value, CultureInfo.InvariantCulture.NumberFormat);
                  
            childInteObtained.Add(inteAux);
         }
      }

      // The catalog count is read once, so the catalog must already be filled by
      // DoParse_GetIntelligences before this runs.
      int iterxAux= DataController.instance.intelligencesInformation.intelligences.Count;

      for (int child_inte=childInteObtained.Count-1; child_inte >= 0; child_inte--)
      {
         for (int i=iterxAux-1; i >= 0; i--)
         {
            if(childInteObtained[child_inte].id.Equals(DataController.instance.intelligencesInformation.intelligences[i].id))
            {
               IntelligenceData inteData = new IntelligenceData();
               inteData.name = DataController.instance.intelligencesInformation.intelligences[i].slug;
               inteData.proIntePlataform = childInteObtained[child_inte].score;
               childIntelligencesObtained.Add(inteData);
            }
         }
      }
   }

   #endregion

   #region GET_INTELLIGENCES_BALANCE_CHILDREN
   /// <summary>
   /// Builds the GET for a child's super achievement-card scores at
   /// /children/{id}/achievement_card_scores/super.
   /// </summary>
   public UnityWebRequest GET_SuperScores_UWR(string id)
   {

      Debug.Log("<api><sac> = GET_SuperScores_UWR");

      if (loader)
      {
         if(!UIViewsController.instance.displayedWindowsLoading)
         {
            UIViewsController.instance.DisplayWindowsLoading();
         }
      }

      urlAux = urlServer + "/children/"+id+"/achievement_card_scores/super"; 
      UnityWebRequest request = new UnityWebRequest(urlAux, "GET");
      request.chunkedTransfer = false;

      jwtAux = GetJWT();

      request.downloadHandler = new DownloadHandlerBuffer();

      request.SetRequestHeader("Authorization", "JWT " + jwtAux);

      return request;
   }

   public IEnumerator WaitForRequest_GetSuperScores_UWR(UnityWebRequest data, Action<int> action)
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
                     Debug.LogError("SuperScores - Token problem");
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
         DoParse_GetSuperScores(data.downloadHandler.text);
         action(1);
      }
   }

   /// <summary>
   /// The response is a bare array; each success replaces childSuperAchievementCardScores as a
   /// whole.
   /// </summary>
   public void DoParse_GetSuperScores(string textToParse)
   {
      Debug.Log("<api><sac><json> = DoParse_GetSuperScores: "+textToParse);

      childSuperAchievementCardScores = NotSoSimpleJSON.Parse<SuperAchievementCardScore[]>(textToParse);
   }
   #endregion
}
