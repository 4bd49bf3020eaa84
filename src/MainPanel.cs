/*
 * Holds references to the run mode's start button and result panel.
 */
using UnityEngine;

/// <summary>
/// 主界面：开始按钮和结算面板
/// </summary>
public class MainPanel : MonoBehaviour
{
	public GameObject startButton;
	public ResultPanel resultPanel;
}
