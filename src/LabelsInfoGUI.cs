using UnityEngine;
using VXEngine;
using System.Collections.Generic;
using RTLpackage;

public class LabelsInfoGUI : Gui {

    //Referencia para las etiquetas del panel izquierdo
    private List<UIWidget> listLeftLabels;
    //Referencia para las etiquetas del panel derecho
    private List<UIWidget> listRightLabels;
    //Referencia para las etiquetas de los puntos medios del panel izquierdo 
    private List<GameObject> listReferentPointsLabelsLeft;
    //Referencia para las etiquetas de los puntos medios del panel derecho
    private List<GameObject> listReferentPointsLabelsRight;
    
    //Obtenco los paneles de las etiquetas
    private GameObject panelLeft;
    private GameObject panelRight;

    //Por cada etiqueta del panel izquierdo guardo su altura
    private List<float> listHeight;

    //Lista de lineas que se van a dibujar
    private List<GameObject> listRenderLines;
    //Lista de los circulos que se van a dibujar
    private List<GameObject> listCircles;

    public List<UIWidget> ListLeftLabels
    {
        get { return listLeftLabels; }
    }

    public List<UIWidget> ListRightLabels
    {
        get { return listRightLabels; }
    }

    public List<float> ListHeight
    {
        get { return listHeight; }
    }
    protected override void Awake()
    {
        base.Awake();
        GameObject root = NGUITools.GetRoot(gameObject);
        GameObject camera = root.transform.FindChild("Camera").gameObject;
        UIPanel pan = GetComponent<UIPanel>();
        // This anchors the panel to the UI root's Camera child with a left offset of 64. It throws
        // if the root has no child named Camera.
        pan.SetAnchor(camera, 64, 0, 0, 0);

        panelLeft = transform.FindChildByName("LeftColumn").gameObject;
        panelRight = transform.FindChildByName("RightColumn").gameObject;

        listLeftLabels = new List<UIWidget>();
        listRightLabels = new List<UIWidget>();

        //Coger las etiquetas del panel izquierdo
        List<Transform> listNoSortLeft = panelLeft.transform.FindChildsStartingWith("label");

        //Guardar la altura de cada etiqueta
        listHeight = new List<float>();
        foreach (Transform tr in listNoSortLeft)
        {
            //Guardar la referencia de la etiqueta
            UIWidget wid = tr.GetComponent<UIWidget>();
            listLeftLabels.Add(wid);

            //Guardar la altura inicial
            listHeight.Add(wid.transform.position.y);
        }

        //Coger las etiquetas del panel derecho
        List<Transform> listNoSortRight = panelRight.transform.FindChildsStartingWith("label");

        foreach (Transform tr in listNoSortRight)
        {
            //Guardar la referencia de la etiqueta
            UIWidget wid = tr.GetComponent<UIWidget>();
            listRightLabels.Add(wid);
        }
    }

    public void Start()
    {


    }

    public override void show()
    {
        base.show();
        // changeAlphaPanels(true) sets alpha to 0, so the column backgrounds stay invisible until
        // placeLabels makes them opaque.
        changeAlphaPanels(true);
    }

    private void changeAlphaPanels(bool transparent)
    {
        UIWidget widL = panelLeft.GetComponent<UIWidget>();
        Color auxColorL = widL.color;
        if (transparent){ auxColorL.a = 0; }
        else { auxColorL.a = 1; }
        widL.color = auxColorL;

        UIWidget widR = panelRight.GetComponent<UIWidget>();
        Color auxColorR = widR.color;
        if (transparent) { auxColorR.a = 0; }
        else { auxColorR.a = 1; }
        widR.color = auxColorR;
    }

    public void hideAllLabels()
    {
        foreach (var lab in listRightLabels)
        {
            lab.gameObject.SetActive(false);
        }

        foreach (var lab in listLeftLabels)
        {
            lab.gameObject.SetActive(false);
        }
    }

    private void removeElements()
    {

        // These lists are null until the first placeLabels call. Destroy takes effect at the end
        // of the frame, and placeLabels replaces the lists with new ones.
        if (listCircles != null)
        {
            for (int i = 0; i < listCircles.Count; i++)
            {
                Destroy(listCircles[i]);
            }
        }
        if (listRenderLines != null)
        {
            for (int i = 0; i < listRenderLines.Count; i++)
            {
                Destroy(listRenderLines[i]);
            }
        }

        if (listReferentPointsLabelsLeft != null)
        {
            for (int i = 0; i < listReferentPointsLabelsLeft.Count; i++)
            {
                Destroy(listReferentPointsLabelsLeft[i]);
            }
        }

        if(listReferentPointsLabelsRight != null)
        {
            for (int i = 0; i < listReferentPointsLabelsRight.Count; i++)
            {
                Destroy(listReferentPointsLabelsRight[i]);
            }
        }
    }

    /*
	 * Cambia la etiqueta del objeto etiqueta
	 */
    private void setTextLabel(GameObject obj, string textLabel)
    {
        // The label object must have a bg child that holds a title UILabel.
        UILabel labelTitle = obj.transform.FindChildByName("bg").FindChildByName("title").GetComponent<UILabel>();
        labelTitle.text = textLabel;
    }

    /*
	 * Crea una linea
	 */
    private void createLine(GameObject parent, int index, Vector3 positionA, Vector3 positionB)
    {
        // The prefab is loaded on every call. Each new line is tracked in listRenderLines so that
        // removeElements can destroy it.
        GameObject prefab = Resources.Load("Prefabs/lineRendererPart") as GameObject;
        GameObject myLine = Instantiate(prefab) as GameObject;

        LineRenderer lr = myLine.GetComponent<LineRenderer>();

        // Both endpoints are flattened to z = 0. The line object's own position is then put at z =
        // 0.01 before it is parented here.
        Vector3 pos1 = new Vector3(positionA.x, positionA.y, 0);
        Vector3 pos2 = new Vector3(positionB.x, positionB.y, 0);

        lr.SetPosition(0, pos1);
        lr.SetPosition(1, pos2);

        Vector3 auxP = lr.transform.position;
        auxP.z = 0.01f;
        lr.transform.position = auxP;
        lr.transform.parent = transform;
        listRenderLines.Add(myLine);
    }

    /*
	 * Coloca la etiquetas y los circulos 
	 */
    public void placeLabels(List<LabelInfo> listLeft, List<LabelInfo> listRight, List<LabelInfo> listPartsBody)
    {
        // Order matters here. The panels become opaque, old labels are hidden and earlier circles
        // and lines are destroyed before the fresh lists are built, so nothing from a previous
        // call is kept.
        changeAlphaPanels(false);
        hideAllLabels();
        removeElements();

        listReferentPointsLabelsLeft = new List<GameObject>();
        listReferentPointsLabelsRight = new List<GameObject>();
        listCircles = new List<GameObject>();
        listRenderLines = new List<GameObject>();

        //Coloco los puntos de las partes del cuerpo
        foreach (LabelInfo body in listPartsBody)
        {
            GameObject punto = Resources.Load("Prefabs/PointHumanPart") as GameObject;
            punto = NGUITools.AddChild(gameObject, punto);
            // Each body-part circle is named after its label title in lower case.
            punto.name = "circle_" + body.TitleLabel.ToLower();

            Vector3 auxPos = new Vector3(body.NGui3DPosition.x, body.NGui3DPosition.y, 0f);
            punto.transform.position = auxPos;

            listCircles.Add(punto);            
        }

        //Recorro las listas de las etiquetas y les asigno un circulo referente del centro
        //Creo los puntos de referencia
        foreach (var w in listLeftLabels)
        {
            GameObject punto = Resources.Load("Prefabs/PointHumanPart") as GameObject;
            punto = NGUITools.AddChild(gameObject, punto);
            punto.name = "circle_left";

            // The reference point sits 0.01 to the left of the label's x and is made fully
            // transparent. It only serves as the start point of that label's line.
            Vector3 auxPos = new Vector3(w.transform.position.x - 0.01f, w.transform.position.y, 0f);
            punto.transform.position = auxPos;
            
            //Lo pongo a transparente
            UISprite widget = punto.GetComponent<UISprite>();
            Color color = widget.color;
            color.a = 0;
            widget.color = color;

            listReferentPointsLabelsLeft.Add(punto);
        }

        foreach (var w in listRightLabels)
        {
            GameObject punto = Resources.Load("Prefabs/PointHumanPart") as GameObject;
            punto = NGUITools.AddChild(gameObject, punto);
            punto.name = "circle_left";

            // This mirrors the left side, with the 0.01 offset going to the right.
            Vector3 auxPos = new Vector3(w.transform.position.x + 0.01f, w.transform.position.y, 0f);
            punto.transform.position = auxPos;

            //Lo pongo a transparente
            UISprite widget = punto.GetComponent<UISprite>();
            Color color = widget.color;
            color.a = 0;
            widget.color = color;

            listReferentPointsLabelsRight.Add(punto);
        }
        
        int index = 0;
        //Creo una linea hasta la posocion del marcador desde la el punto de referncia, para las etiquetas de la izquierda
        foreach (LabelInfo l in listLeft)
        {
            // An unplaced entry still uses up its index, so label slot i always pairs with
            // listLeft[i], and that slot stays hidden. listLeft and listRight must not hold more
            // entries than there are label slots, or the indexing throws.
            if (l.IsPlaced)
            {
                GameObject lab = listLeftLabels[index].gameObject;
                lab.SetActive(true);
                setTextLabel(lab, l.TitleLabel);
                createLine(lab, index, listReferentPointsLabelsLeft[index].transform.position, l.NGui3DPosition);
            }
            index++;
        }
        index = 0;

        //Lo mismo para las etiquetas de la derecha
        foreach (LabelInfo l in listRight)
        {
            if (l.IsPlaced)
            {
                GameObject lab = listRightLabels[index].gameObject;
                lab.SetActive(true);
                setTextLabel(lab, l.TitleLabel);
                createLine(lab, index, listReferentPointsLabelsRight[index].transform.position, l.NGui3DPosition);
            }
            index++;
        }
    }

    public override void refresh()
    {
        base.refresh();
    }

    public override void hide()
    {
        // Hiding also hides every label and destroys the generated circles, lines and reference
        // points.
        base.hide();
        hideAllLabels();
        removeElements();
    }

}
