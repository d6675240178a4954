/*
 * Shows one reward cell, with Saver.getImgArgs building the ImageBox data from the reward's kind,
 * kind id and count.
 */
using UnityEngine;

public class UIGetWinCellData : ScrollCell {
    cellDataArgs cellArgs;

    public override void configureCellData()
    {
        cellArgs = (cellDataArgs)DataObject;
        ImageBoxArgs arg = Saver.getImgArgs(cellArgs.getKind, cellArgs.getKindId, cellArgs.getNum);
        this.GetComponent<ImageBox>().Init(arg);
    }
}
