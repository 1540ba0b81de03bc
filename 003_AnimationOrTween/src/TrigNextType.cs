using UnityEngine;

/// <summary>
/// Starts at 1, so the default value 0 matches no trigger type.
/// </summary>
public enum TrigNextType {	
	AUTO_DELAY	= 1,	// 自动延时
	WAIT_TOUCH	= 2,	// 等待触摸事件
	WAIT_MESSAGE_FINISH = 3, // 等待完成Talk
    WAIT_MESSAGE_NEXT = 4, // 等待下一步Talk
}
