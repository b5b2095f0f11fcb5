/*
 * Holds a set of MDEntityServer objects as one poolable unit. Disposing, deactivating or freeing
 * the pool disposes and removes every inactive server. Servers that are still active stay in the
 * list; a forced free also hands each of them to MemCacheService under a unique key.
 */
using System;using System.Collections.Generic;using System.Text;using System.Diagnostics;using Welroren.MDA.Utils;
namespace Welroren.MDA.Base{public class EntityServerList:List<MDEntityServer>,ISupportPool,IDisposable{public override string ToString(){return string.Format("{0}(Count = {1})",base.ToString(),Count);}
	///<summary>
	/// 释放对象
	///</summary>
	public void Dispose(){
  DoTryFree(IsForce:true);
 		}
#region ISupportPool 成员
/// <summary>
/// IsActive is true while any server is active. The free routine walks a ToArray snapshot so it can
/// remove items during the loop. Reading CanFree is not side-effect free: it disposes and removes
/// inactive servers, and returns false if any active server remains.
/// </summary>
public  bool  IsActive{get{foreach(var item in this){if(item.IsActive)return true;}return false;}set{if(value==false)Deactivate();else{Activate();}}}private void  Deactivate(){DoTryFree(IsForce:true);}private  void Activate(){foreach(var item in this){ ISupportPool pool=(ISupportPool)item;if(!pool.IsActive)pool.IsActive=true;}}private bool  DoTryFree(bool IsForce){bool result=true;foreach(var item in ToArray()){if(!item.IsActive){  item.Dispose(); Remove(item); }else{if(IsForce)MemCacheService.Add(true, "DeleteEntity_" + IDServer.NextSeqNo(), item,60,MemCacheItemOption.NoStorage);else result=false;}}return result;}public  bool CanFree{get{return DoTryFree(IsForce:false);}}public  void FreePool(){DoTryFree(IsForce:true);}
#endregion
}}
