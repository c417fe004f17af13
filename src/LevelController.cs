/*
 * Drives one spawned level as it moves down. On its first LateUpdate after enabling, it puts its
 * objects on layer 9 and sets its lights' shadow mode. After that it compares its local Y each
 * frame with the three borders given by Setup, firing the score, spawn and destroy actions once
 * each. Quality changes arrive through the LowQualityEnter event. Disabling resets the layers to 0
 * and clears the init flag, so a pooled instance initialises again when it is reused.
 */
using DG.Tweening;
using PicoGames.VLS2D;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    private Transform _transform;
    private Transform[] _transforms;
    private VLSLight[] _lights;
    private float _scoreBorder;
    private float _spawnBorder;
    private float _deathBorder;
    private bool _isFirst;
    private bool _isInited;

    private readonly int _scoreBonus = 1;
    /// <summary>
    /// Assigned to a border once it is crossed, so the same check never passes again for this
    /// instance.
    /// </summary>
    private readonly float _max = -999999f;
    
    public LevelController()
    {
    }

    protected void Awake()
    {
        _transform = GetComponent<Transform>();
        _transforms = _transform.GetComponentsInChildren<Transform>(true);
        _lights = _transform.GetComponentsInChildren<VLSLight>(true);

        EventManager.Subscribe(QualityEvent.LowQualityEnter, UpdateLightQuality);
    }

    public void Setup(float scoreBorder, float spawnBorder, float deathBorder, bool isFirst)
    {
        _scoreBorder = scoreBorder;
        _spawnBorder = spawnBorder;
        _deathBorder = deathBorder;
        _isFirst = isFirst;
    }

    private void UpdateLightQuality(params object[] args)
    {
        // The first level of a run starts with shadows enabled, then applies the real quality mode
        // 0.1 seconds later through the else branch.
        if (_isFirst)
        {
            _isFirst = false;
            SetLightQuality(false);

            DOVirtual.DelayedCall(0.1f, () =>
            {
                UpdateLightQuality();
            });
        }
        else
        {
            SetLightQuality(QualityController.IsLowQualityMode);
        }
    }

    private void SetLightQuality(bool isLow)
    {
        foreach (VLSLight vlsLight in _lights)
        {
            // Lights end on layer 8 even though Init has just put every child, lights included, on
            // layer 9; Init calls SetLayer first, so this assignment wins.
            vlsLight.gameObject.layer = 8;

            if (isLow)
            {
                // A shadow mask of 0 lets no layer cast shadows; UpdateLight is called only in
                // this branch.
                vlsLight.ShadowLayer = 0;
                vlsLight.UpdateLight();
            }
            else
            {
                vlsLight.ShadowLayer = 1 << 9;
            }
        }
    }

    protected void OnDisable()
    {
        SetLayer(0);
        _isInited = false;
    }

    protected void OnDestroy()
    {
        EventManager.Unsubscribe(QualityEvent.LowQualityEnter, UpdateLightQuality);
    }

    protected void LateUpdate()
    {
        if (!_isInited) Init();

        float yPosition = _transform.localPosition.y;
        if (yPosition < _scoreBorder)
        {
            _scoreBorder = _max;
            ScoreManager.instance.AddScore(_scoreBonus);
        }

        if (yPosition < _spawnBorder)
        {
            _spawnBorder = _max;
            EventManager.Invoke(GameEvent.SpawnLevelRequest);
        }

        if (yPosition < _deathBorder)
        {
            _deathBorder = _max;
            EventManager.Invoke(GameEvent.DestroyLevelRequest, _transform);
        }
    }

    private void Init()
    {
        _isInited = true;
        SetLayer(9);
        UpdateLightQuality();
    }

    private void SetLayer(int layer)
    {
        foreach (Transform tr in _transforms)
        {
            GameObject go = tr.gameObject;
            if (go.CompareTag("PowerUp"))
            {
                // PowerUp-tagged objects stay on layer 0 both when enabled and when reset.
                go.layer = 0;
            }
            else
            {
                go.layer = layer;
            }
        }
    }
}
